/*
 * Wraps HTTP calls to the intermediate server. Each public call builds a new HttpClient on the
 * configured base URL, adds the X-AUTH-TOKEN header and, in most methods, runs the request inside
 * a Polly policy that retries HttpRequestException a configured number of times with a fixed
 * pause. A 401 reply triggers a refresh request. The new token replaces the header and is stored,
 * with the new refresh token, in the shared application state. The status check then throws, so
 * the policy sends the request again. Statuses 412 and 426 skip that check so their bodies reach
 * the caller, and 205 gets its own handling in the generic post and the file uploads, which use
 * RestSharp multipart posts with their own 401 loop.
 */
namespace DataAccess.External.Core
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using NLog;
    using RestSharp;
    using Newtonsoft.Json;
    using Polly;
    using Infrastructure.Cache.Contract;
    using Infrastructure.Helpers;
    using External.Core.Contract;
    using external = DataAccess.External.LanrelorIntermediateServer;
    /// <summary>
    /// Initializes a base object for external http calls
    /// </summary>
    public class ExternalProvider : IExternalProvider
    {
        /// <summary>
        /// Each public HTTP call replaces this with a new instance. GetNewToken sends the refresh
        /// request through whichever instance is current and swaps its auth header, so a refresh
        /// acts on the client of the most recent call on this object.
        /// </summary>
        private HttpClient _httpClient;
        private string baseUrl;
        private readonly ILogger _logger;
        private int _maxRetryCount;
        private int _timeout;
        private int _retryDelayinSeconds;
        private IApplicationState _applicationState;
        /// <summary>
        /// These are the keys under which the current token and the refresh token live in the
        /// shared application state. GetNewToken rewrites both, and CallRestNotesAttachment reads
        /// TokenKey back after a refresh.
        /// </summary>
        private const string TokenKey = "FG_SERVER_JWT_TOKEN";
        private const string RefreshTokenKey = "FG_SERVER_JWT_REFRESHTOKEN";
        /// <summary>
        /// This static NLog logger is used only for the migration-reset message in
        /// PostAsync&lt;T&gt;, alongside the injected _logger.
        /// </summary>
        private static NLog.Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Initializing a constructor with configuration
        /// </summary>
        public ExternalProvider(System.Configuration.Configuration configuration, ILogger logger, IApplicationState applicationState)
        {
            // Settings are read once, here. A missing key makes .Value throw
            // NullReferenceException. Convert.ToInt16 throws FormatException for non-numeric text
            // and OverflowException for numbers outside -32768..32767.
            baseUrl = configuration.AppSettings.Settings["LanreLorIntermediateServer:DomainUrl"].Value;
            _maxRetryCount = Convert.ToInt16(configuration.AppSettings.Settings["Retry:MaxRetryCount"].Value);
            _retryDelayinSeconds = Convert.ToInt16(configuration.AppSettings.Settings["Retry:DelayBetweenRetry"].Value);
            // _timeout is in seconds, so "30" gives each request in the retrying calls a 30-second
            // HttpClient.Timeout.
            _timeout = Convert.ToInt16(configuration.AppSettings.Settings["ApiTimeout"].Value);
            _logger = logger;
            _applicationState = applicationState;
        }

        /// <summary>
        /// Get will trigger the API call to the external http resource
        /// </summary>
        /// <typeparam name="T">Response type </typeparam>
        /// <param name="uri">url to call</param>
        /// <param name="token">The authentication token to use for access external resource</param>
        public async Task<T> GetAsyncForMigration<T>(string uri, string token)
        {
            // A fresh client means its default headers start empty, so the token header below is
            // added exactly once. This also replaces the shared field that GetNewToken uses.
            _httpClient = new HttpClient();
            _httpClient.BaseAddress = new Uri(baseUrl);
            AddAuthenticationTokenInHeaderIfExist(token);
            TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
            // Only HttpRequestException is retried, and that includes the one
            // EnsureSuccessStatusCode throws for non-success statuses. With MaxRetryCount 3 and
            // DelayBetweenRetry 5, the request is tried up to 4 times, 5 seconds apart. A timeout
            // surfaces as TaskCanceledException and is not retried.
            var retryPolicy = Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);
            T result = default(T);
            int retryAttempt = 0;
            // The timeout must be set before the client sends its first request, because
            // HttpClient rejects changes after that.
            _httpClient.Timeout = TimeSpan.FromSeconds(_timeout);
            await retryPolicy.ExecuteAsync(
                                            async () =>
                                                {
                                                    if (retryAttempt > 0)
                                                    {
                                                        _logger.Debug($"Retry attempt {retryAttempt} for the request {uri}");
                                                    };
                                                    // retryAttempt only numbers the debug log line. The
                                                    // decrement after a 401 keeps the refresh round out
                                                    // of that count, but Polly still spends one of its
                                                    // retries on it.
                                                    retryAttempt++;
                                                    HttpResponseMessage response = await _httpClient.GetAsync(uri).ConfigureAwait(false);
                                                    // On 401 the token is refreshed in place. The
                                                    // response is still 401, so EnsureSuccessStatusCode
                                                    // below throws and the policy resends the request
                                                    // with the new header, provided retries remain.
                                                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                                                    {
                                                        await this.GetNewToken(uri, token).ConfigureAwait(false);
                                                        retryAttempt--; // due to the use 401(Unauthorized) status Code
                                                    }
                                                    // A 426 passes without throwing so its body can be
                                                    // deserialized into T further down, giving the
                                                    // caller the server's payload instead of an
                                                    // exception.
                                                    if (response.StatusCode != HttpStatusCode.UpgradeRequired)
                                                    {
                                                        response.EnsureSuccessStatusCode();
                                                    }
                                                    string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                                                    // An empty success body leaves result at default(T).
                                                    // The settings ignore JSON nulls and properties that
                                                    // T lacks, so partial or extra fields do not fail
                                                    // deserialization.
                                                    if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                                                    {
                                                        try
                                                        {
                                                            var settings = new JsonSerializerSettings
                                                            {
                                                                NullValueHandling = NullValueHandling.Ignore,
                                                                MissingMemberHandling = MissingMemberHandling.Ignore
                                                            };
                                                            result = JsonConvert.DeserializeObject<T>(content, settings);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        // When the body cannot be deserialized into T, a
                                                        // fixed object with status "clear" is deserialized
                                                        // instead. The caller then gets an instance of T,
                                                        // with its status member set if it has one, rather
                                                        // than an exception.
                                                        content = "{status:\"clear\"}";
                                                        var settings = new JsonSerializerSettings
                                                        {
                                                            NullValueHandling = NullValueHandling.Ignore,
                                                            MissingMemberHandling = MissingMemberHandling.Ignore
                                                        };
                                                        result = JsonConvert.DeserializeObject<T>(content, settings);
                                                    
                                                }
                                            }
                                                    else if (response.StatusCode == HttpStatusCode.UpgradeRequired)
                                                    {
                                                        // A 426 is not a success code, so it lands here. It
                                                        // is deserialized with Newtonsoft defaults: unknown
                                                        // members are ignored, but explicit nulls are
                                                        // assigned.
                                                        result = JsonConvert.DeserializeObject<T>(content);
                                                    }
                                                }).ConfigureAwait(false);

            // This holds what the last completed attempt set. If every attempt throws, the final
            // exception leaves the method instead.
            return result;
        }

        /// <summary>
        /// Get will trigger the API call to the external http resource
        /// </summary>
        /// <typeparam name="T">Response type </typeparam>
        /// <param name="uri">url to call</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        public async Task<T> GetAsync<T>(string uri, string token)
        {
            // The flow matches GetAsyncForMigration, except that a body which fails to deserialize
            // throws a JsonException out of the policy. That exception is not retried.
            _httpClient = new HttpClient();
            _httpClient.BaseAddress = new Uri(baseUrl);
            AddAuthenticationTokenInHeaderIfExist(token);
            TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
            var retryPolicy = Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);
            T result = default(T);
            int retryAttempt = 0;
            _httpClient.Timeout = TimeSpan.FromSeconds(_timeout);
            await retryPolicy.ExecuteAsync(
                                            async () =>
                                                {
                                                    if (retryAttempt > 0)
                                                    {
                                                        _logger.Debug($"Retry attempt {retryAttempt} for the request {uri}");
                                                    };
                                                    retryAttempt++;
                                                    HttpResponseMessage response = await _httpClient.GetAsync(uri).ConfigureAwait(false);
                                                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                                                    {
                                                        await this.GetNewToken(uri, token).ConfigureAwait(false);
                                                        retryAttempt--; // due to the use 401(Unauthorized) status Code
                                                    }
                                                    if (response.StatusCode != HttpStatusCode.UpgradeRequired)
                                                    {
                                                        response.EnsureSuccessStatusCode();
                                                    }
                                                    string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                                                    if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                                                    {
                                                        var settings = new JsonSerializerSettings
                                                        {
                                                            NullValueHandling = NullValueHandling.Ignore,
                                                            MissingMemberHandling = MissingMemberHandling.Ignore
                                                        };

                                                        result = JsonConvert.DeserializeObject<T>(content, settings);
                                                    }
                                                    else if (response.StatusCode == HttpStatusCode.UpgradeRequired)
                                                    {
                                                        result = JsonConvert.DeserializeObject<T>(content);
                                                    }
                                                }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Fetches a new token pair with a GET derived from the caller's URL, then swaps the
        /// X-AUTH-TOKEN header on the current _httpClient and rewrites both stored values. Every
        /// failure is logged and swallowed, so the caller's retry logic continues with whatever
        /// header is in place.
        /// </summary>
        private async Task GetNewToken(string relativeUrl, string token)
        {
            try
            {
                var refreshToken = this._applicationState.GetValue<string>(RefreshTokenKey);
                // The refresh endpoint is the URL minus its last segment, plus /refresh/ and the
                // stored refresh token; "api/club/data" becomes "api/club/refresh/<refreshToken>".
                // A URL with no "/" gives index -1, Remove throws, and the catch below logs it.
                var lastIndex = relativeUrl.LastIndexOf("/");
                var refreshTokenApi = relativeUrl.Remove(lastIndex);
               
                HttpResponseMessage response = await _httpClient.GetAsync(refreshTokenApi + "/refresh/" + refreshToken).ConfigureAwait(false);
                external.Model.AuthTokenOutput result = null;
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                // A non-success or empty reply changes nothing: the old header and the stored
                // tokens stay.
                if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                {
                    _logger.Info("Get refresh token from intermediate server");
                    result = JsonConvert.DeserializeObject<DataAccess.External.LanrelorIntermediateServer.Model.AuthTokenOutput>(content);
                    // The header is removed first because AddAuthenticationTokenInHeaderIfExist
                    // skips when one is already present. Each state key is removed before it is
                    // set again.
                    RemoveAuthenticationTokenInHeaderIfExist();
                    AddAuthenticationTokenInHeaderIfExist(result.Token);
                    _applicationState.RemoveValue(TokenKey);
                    _applicationState.SetValue(TokenKey, result.Token);
                    _applicationState.RemoveValue(RefreshTokenKey);
                    _applicationState.SetValue(RefreshTokenKey, result.RefreshToken);
                }
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "Refresh token failed to acquire");
            }
        }
        /// <summary>
        /// Post will trigger the API call to the external http resource
        /// </summary>
        /// <param name="relativeUrl">URI which needs to be posted</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        /// <param name="payload">Object which include data to post</param>
        public async Task<HttpResponseMessage> PostAsync(string relativeUrl, string token, object payload)
        {
            // Sends once, with no retry, no 401 refresh and the default HttpClient timeout of 100
            // seconds. The caller gets the raw response and must check its status.
            _httpClient = new HttpClient();
            _httpClient.BaseAddress = new Uri(baseUrl);
            AddAuthenticationTokenInHeaderIfExist(token);
            return await
            _httpClient.PostAsync(relativeUrl, new JsonContent(payload)).ConfigureAwait(false);
        }

        /// <summary>
        /// Reports the outcome as an APIResponse instead of T. Status is true with the body for a
        /// 2xx reply with content, and false with the body for 412 or 426 with content. Otherwise
        /// the object is returned as constructed, and other failures throw once retries are spent.
        /// </summary>
        public async Task<external.Model.APIResponse> PostWithErrorResponseAsync(string relativeUrl, string token, object payload)
        {
            external.Model.APIResponse apiResponse = new external.Model.APIResponse();
            _httpClient = new HttpClient();
            _httpClient.BaseAddress = new Uri(baseUrl);
            AddAuthenticationTokenInHeaderIfExist(token);
            // Accept is added to the new client's empty headers, so exactly one application/json
            // entry is sent.
            _httpClient.DefaultRequestHeaders
            .Accept
            .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
            var retryPolicy = Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);
            int retryAttempt = 0;
            _httpClient.Timeout = TimeSpan.FromSeconds(_timeout);
            await retryPolicy.ExecuteAsync(
                                            async () =>
                                            {
                                                if (retryAttempt > 0)
                                                {
                                                    _logger.Debug($"Retry attempt {retryAttempt} for the request {relativeUrl}");
                                                };
                                                retryAttempt++;
                                                HttpResponseMessage response = await _httpClient.PostAsync(relativeUrl, new JsonContent(payload)).ConfigureAwait(false);
                                                // This follows the same refresh-then-throw path as
                                                // GetAsync: the 401 fails EnsureSuccessStatusCode
                                                // below, and the policy resends the JSON payload
                                                // with the new header.
                                                if (response.StatusCode == HttpStatusCode.Unauthorized)
                                                {                                                   
                                                    await this.GetNewToken(relativeUrl, token, payload).ConfigureAwait(false);
                                                    retryAttempt--; // due to the use 401(Unauthorized) status Code
                                                }
                                                // These two statuses are the ones that reach the
                                                // caller as Status false. The body is copied only
                                                // when it is non-empty.
                                                if (response.StatusCode == HttpStatusCode.PreconditionFailed ||
                                                    response.StatusCode == HttpStatusCode.UpgradeRequired)
                                                {
                                                    string errorContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                                                    if (!string.IsNullOrEmpty(errorContent))
                                                    {
                                                        apiResponse.Content = errorContent;
                                                        apiResponse.Status = false;
                                                    }
                                                }
                                                // Any other non-2xx status throws
                                                // HttpRequestException here, which the policy
                                                // retries. After the last retry, the exception
                                                // propagates to the caller.
                                                if (response.StatusCode != HttpStatusCode.PreconditionFailed && 
                                                    response.StatusCode != HttpStatusCode.UpgradeRequired)
                                                {
                                                    response.EnsureSuccessStatusCode();
                                                }
                                                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                                                // apiResponse is shared across attempts, so a later
                                                // attempt overwrites what an earlier one set.
                                                if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                                                {
                                                    apiResponse.Content = content;
                                                    apiResponse.Status = true;
                                                }
                                            }).ConfigureAwait(false);
            return apiResponse;
        }

        /// <summary>
        /// Post will trigger the API call to the external http resource
        /// </summary>
        /// <param name="relativeUrl">URI which needs to be posted</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        /// <param name="payload">Object which include data to post</param>
        public async Task<T> PostAsync<T>(string relativeUrl, string token, object payload)
        {
            _httpClient = new HttpClient();
            _httpClient.BaseAddress = new Uri(baseUrl);
            AddAuthenticationTokenInHeaderIfExist(token);
            _httpClient.DefaultRequestHeaders
            .Accept
            .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
            var retryPolicy = Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);
            T result = default(T);
            int retryAttempt = 0;
            _httpClient.Timeout = TimeSpan.FromSeconds(_timeout);
            await retryPolicy.ExecuteAsync(
                                            async () =>
                                            {
                                                if (retryAttempt > 0)
                                                {
                                                    _logger.Debug($"Retry attempt {retryAttempt} for the request {relativeUrl}");
                                                };
                                                retryAttempt++;
                                                HttpResponseMessage response = await _httpClient.PostAsync(relativeUrl, new JsonContent(payload)).ConfigureAwait(false);
                                                if (response.StatusCode == HttpStatusCode.Unauthorized)
                                                {                                                   
                                                    await this.GetNewToken(relativeUrl, token, payload).ConfigureAwait(false);
                                                    retryAttempt--; // due to the use 401(Unauthorized) status Code
                                                }
                                                // 205 is a success code, so without this branch it
                                                // would be parsed as a normal reply. Instead the
                                                // method logs to both loggers, shows a modal message
                                                // and ends the process with exit code 1.
                                                if (response.StatusCode == HttpStatusCode.ResetContent)
                                                {
                                                    _logger.Info("The Migration process is reset from the server");
                                                    log.Info("The Migration process is reset from the server");
                                                    System.Windows.Forms.MessageBox.Show("The Migration Process is being reset. Please restart the application");
                                                    System.Environment.Exit(1);
                                                }
                                                if (response.StatusCode == HttpStatusCode.PreconditionFailed ||
                                                    response.StatusCode == HttpStatusCode.UpgradeRequired)
                                                {
                                                    string errorContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                                                    if (!string.IsNullOrEmpty(errorContent))
                                                    {
                                                        // For 412 and 426, the error body is deserialized
                                                        // into T with default settings. The checks below
                                                        // neither throw nor overwrite it, because
                                                        // IsSuccessStatusCode is false.
                                                        result = JsonConvert.DeserializeObject<T>(errorContent);
                                                    }
                                                }
                                                // Every status other than 412 and 426, including a
                                                // 401 after its refresh, throws here when it is not
                                                // a 2xx, and that drives the policy's retry.
                                                if (response.StatusCode != HttpStatusCode.PreconditionFailed)
                                                {
                                                    if (response.StatusCode != HttpStatusCode.UpgradeRequired)
                                                    {
                                                        response.EnsureSuccessStatusCode();
                                                    }
                                                }
                                               
                                                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                                                // For a 2xx with a body, excluding 204, the body
                                                // replaces any earlier result. If deserialization
                                                // throws, the exception is swallowed and result
                                                // keeps its previous value, which is default(T) on
                                                // the first attempt.
                                                if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                                                {
                                                    if (response.StatusCode != HttpStatusCode.NoContent)
                                                    {
                                                        try
                                                        {
                                                            var settings = new JsonSerializerSettings
                                                            {
                                                                NullValueHandling = NullValueHandling.Ignore,
                                                                MissingMemberHandling = MissingMemberHandling.Ignore
                                                            };
                                                            result = JsonConvert.DeserializeObject<T>(content, settings);
                                                        }
                                                        catch(Exception ex)
                                                        {
                                                            string err = ex.Message;
                                                        }
                                                    }
                                                 }
                                            }).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// The body matches the two-argument overload: same refresh URL derivation, header swap and
        /// state update, with failures logged and swallowed.
        /// </summary>
        private async Task GetNewToken(string relativeUrl, string token, object payload)
        {
            try
            {
                var refreshToken = this._applicationState.GetValue<string>(RefreshTokenKey);
                var lastIndex = relativeUrl.LastIndexOf("/");
                var refreshTokenApi = relativeUrl.Remove(lastIndex);
                HttpResponseMessage response = await _httpClient.GetAsync(refreshTokenApi + "/refresh/" + refreshToken).ConfigureAwait(false);
                external.Model.AuthTokenOutput result = null;
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                if (response.IsSuccessStatusCode && !string.IsNullOrEmpty(content))
                {
                    _logger.Info("Get refresh token from intermediate server");
                    result = JsonConvert.DeserializeObject<DataAccess.External.LanrelorIntermediateServer.Model.AuthTokenOutput>(content);
                    RemoveAuthenticationTokenInHeaderIfExist();
                    AddAuthenticationTokenInHeaderIfExist(result.Token);
                    _applicationState.RemoveValue(TokenKey);
                    _applicationState.SetValue(TokenKey, result.Token);
                    _applicationState.RemoveValue(RefreshTokenKey);
                    _applicationState.SetValue(RefreshTokenKey, result.RefreshToken);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Refresh token failed to acquire");
            }
        }

        /// <summary>
        /// The header is added only for a non-empty token and only if absent. An empty token
        /// therefore sends the request without authentication, and an existing header is never
        /// overwritten; replacing it requires RemoveAuthenticationTokenInHeaderIfExist first.
        /// </summary>
        private void AddAuthenticationTokenInHeaderIfExist(string token)
        {
            if (!string.IsNullOrEmpty(token) &&
                !_httpClient.DefaultRequestHeaders.Contains("X-AUTH-TOKEN"))
            {
                _httpClient.DefaultRequestHeaders.Add("X-AUTH-TOKEN", token);
            }
        }

        private void RemoveAuthenticationTokenInHeaderIfExist()
        {
            if (_httpClient.DefaultRequestHeaders.Contains("X-AUTH-TOKEN"))
            {
                _httpClient.DefaultRequestHeaders.Remove("X-AUTH-TOKEN");
            }
        }

    /// <summary>
    /// Makes one multipart upload through RestSharp: the club id goes in form field cm_club_id, the
    /// file at path fileName goes in part dbexport, and the token goes in X-AUTH-TOKEN. A 205
    /// becomes an output with Status "205". Any other reply, error or not, is deserialized from its
    /// body as-is.
    /// </summary>
    public async Task<external.Model.MigrateDataServerOutput> CallRestNotesAttachmentEX(external.Model.MigrateDataServerInput migrateDataServerInput, string relativeUrl, string token, string fileName)
    {
    TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
    var retryPolicy = Policy
        .Handle<HttpRequestException>()
        .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);

    var client = new RestClient(baseUrl);
    RestRequest request = new RestRequest(relativeUrl, Method.POST);
    request.AlwaysMultipartFormData = true;
    request.AddHeader("X-AUTH-TOKEN", token);
    request.AddParameter("cm_club_id", migrateDataServerInput.cm_club_id);
    request.AddFile("dbexport", fileName);
    // Execute is synchronous and nothing here is awaited, so the upload finishes on the calling
    // thread before the returned task completes.
    IRestResponse response = client.Execute(request);
        if (response.StatusCode == HttpStatusCode.ResetContent)
        {
            external.Model.MigrateDataServerOutput returnVal = new external.Model.MigrateDataServerOutput();
            returnVal.Status = "205";
            return returnVal;
        }
    return JsonConvert.DeserializeObject<external.Model.MigrateDataServerOutput>(response.Content);

    }


    /// <summary>
    /// Uploads with up to _maxRetryCount attempts, and only a 401 leads to another attempt. With a
    /// count of 3, three 401 replies in a row return null; a count of 0 or less returns null
    /// without sending anything.
    /// </summary>
    public async Task<external.Model.MigrateDataServerOutput> CallRestNotesAttachment(external.Model.MigrateDataServerInput migrateDataServerInput, string relativeUrl, string token, string fileName)
    {
    TimeSpan pauseBetweenFailures = TimeSpan.FromSeconds(_retryDelayinSeconds);
    var retryPolicy = Policy
        .Handle<HttpRequestException>()
        .WaitAndRetryAsync(_maxRetryCount, i => pauseBetweenFailures);
            var maxRetryCountInd = _maxRetryCount;
            while (maxRetryCountInd > 0)
            {
                // The client and request are rebuilt on each attempt so the header carries the
                // token re-read after a refresh.
                var client = new RestClient(baseUrl);
                RestRequest request = new RestRequest(relativeUrl, Method.POST);
                request.AlwaysMultipartFormData = true;
                request.AddHeader("X-AUTH-TOKEN", token);

                request.AddParameter("cm_club_id", migrateDataServerInput.cm_club_id);
                request.AddFile("dbexport", fileName);
                IRestResponse response = client.Execute(request);

                // A 205 returns immediately with Status "205" and no body parsing, so the caller
                // can tell a server-side reset from a normal reply.
                if (response.StatusCode == HttpStatusCode.ResetContent)
                {
                    external.Model.MigrateDataServerOutput returnVal = new external.Model.MigrateDataServerOutput();
                    returnVal.Status = "205";
                    return returnVal;
                }

                // GetNewToken uses _httpClient, which this method never creates, so the refresh
                // goes through the client left by the last HTTP call on this instance. The new
                // token is then read back from application state. If the refresh failed, the
                // stored token is unchanged and the same one is sent again.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    await this.GetNewToken(relativeUrl, token).ConfigureAwait(false);
                    token = this._applicationState.GetValue<string>(TokenKey);
                    maxRetryCountInd--; // due to the use 401(Unauthorized) status Code
                }
                else
                {
                    // Any other status, success or error, returns whatever its body deserializes
                    // to; an empty body gives null.
                    return JsonConvert.DeserializeObject<external.Model.MigrateDataServerOutput>(response.Content);
                }
            }
            // This is reached only when every attempt got a 401, or when the retry count was not
            // positive.
            return null;
    }
}
}
