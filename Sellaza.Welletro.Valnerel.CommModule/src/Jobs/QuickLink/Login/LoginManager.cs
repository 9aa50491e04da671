/*
 * Logs a user into the QuickLink bank interface over JSON HTTP requests and logs them out again.
 * SetBaseUrl must run first, because it builds the QuickLinkParams (base URL and proxy) that every
 * request uses. ExecuteLogin posts the credentials and, based on the first response, either asks
 * the user for a matrix-card code and posts it as an OTP, or starts a smart login. In a smart
 * login a polling task runs alongside a photo-TAN dialog, and the two coordinate through the
 * _cancelInDialog flag and the dialog manager's BackgroundClose flag. Results come back as
 * AuthenticatedResult or ExeResult built by the inherited process* helpers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using LoginRequest = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink.LoginRequest;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Login
{
    public class LoginManager: CommResultsHandler
    {
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IHelperManager _specificPlatform;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly string _languageCode;
        /// <summary>
        /// Dialog manager used for the matrix-card prompt and the photo-TAN dialog. It is built
        /// with a default QuickLinkParams, not the one SetBaseUrl creates.
        /// </summary>
        private readonly QuickLinkDialogManager _quickLinkDialogManager;
        private QuickLinkContractDTO _contract;
        private BatchLogDTO _batchLog;
        /// <summary>
        /// Null until SetBaseUrl runs. Every URL here is built from its Url.
        /// </summary>
        private QuickLinkParams _commParams;
        private string _authenticationType;
        /// <summary>
        /// Set when the user cancels the photo-TAN dialog. The polling loop checks it before each
        /// poll and stops.
        /// </summary>
        private bool _cancelInDialog;
        public const string PASS_AUTH_URL_V1 = "/login/api/security/v1/login/user";
        public const string PASS_AUTH_URL_V2 = "/login/api/security/v2/login/user";
        public const string PASS_AUTH_URL_OTP = "/login/api/security/v2/login/otp";
        public const string LOGOUT_URL_V1 = "/secure/api/authentication/v1/logout";
        public const string SMART_LOGIN_POOL_URL = "/login/api/security/v1/login/smartLogin";

        public LoginManager(QuickLinkContractDTO qlContract, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, 
           IHelperManager specificPlatform, BatchLogDTO batchLog, string languageCode, string getSwCode, string getSwVersion) : base(valnerelLogger, logType)
        {
            _valnerelIntraService = valnerelIntraService;
            _specificPlatform = specificPlatform;
            _languageCode = languageCode;
            _swCode = getSwCode;
            _swVersion = getSwVersion;
            _batchLog = batchLog;
            _contract = qlContract;
            _quickLinkDialogManager = new QuickLinkDialogManager(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLog, new QuickLinkParams(), new DialogManager(_valnerelIntraService, valnerelLogger));
        }

        /// <summary>
        /// BankId must parse as an int, otherwise int.Parse throws. A non-empty Fqdn in initialized
        /// overrides replaces the default URL. Proxy values are copied only when ProxySettings is
        /// initialized.
        /// </summary>
        public void SetBaseUrl(QuickLinkOverrideParameters overrideParams)
        {
            _commParams = new QuickLinkParams(int.Parse(_contract.Contract.BankId));
            if (overrideParams.Initialized && !string.IsNullOrEmpty(overrideParams.Fqdn))
            {
                _commParams.Url = overrideParams.Fqdn;
            }
            var proxy = new ProxySettings(_specificPlatform);
            if (proxy.IsInitialized)
            {
                _commParams.HttpProxy = proxy.GetFullProxyIp();
                _commParams.HttpProxyUser = proxy.ProxyUser;
                _commParams.HttpProxyPassword = proxy.ProxyPassword;
            }
        }

        public async Task<AuthenticatedResult> ExecuteLogin(LoginRequest torlevexLoginRequest, BatchLogItemDTO batchLogItem)
        {
            AuthenticatedResult result = null;

            // The bank query value comes from getLocalBankNumberOnBankId. For example, contract
            // bank "8307" gives "...?bank=74".
            var url = _commParams.Url + @"/login/api/security/v1/login/user?bank=" + getLocalBankNumberOnBankId((_contract.Contract.BankId));
            var payload = JsonConvert.SerializeObject(torlevexLoginRequest);
            await ValnerelLogger.DebugTask(LogType, "Login request, url ={0}, username={1} ", url,torlevexLoginRequest.vertrag);
            // Login requests use a 20-second timeout.
            var httpPar = QuickLinkJob.CreateHttpRequest(HttpMethod.Post, url, 20 * 1000, payload, _commParams);          
            try
            {
                var response = await _specificPlatform.HttpWebRequest.Post(httpPar);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Cookies from the first login response are the ones returned as the session
                    // cookies on the OTP path.
                    var authCookie = response.Cookies;
                    await ValnerelLogger.DebugTask(LogType, "1st login response : {0}", response.XmlData);
                    // A body naming an otp_karte means the server wants a matrix-card code. Any
                    // other OK body is parsed as a smart-login start response.
                    if (response.XmlData.Contains(@"otp_karte"))
                    {
                        var matrixAuthResponse = JsonConvert.DeserializeObject<OneTimePassResponse>(response.XmlData);
                        var entryResult = await GetMatrixCardEntry(matrixAuthResponse.otp_karte, matrixAuthResponse.otp_position);
                        var otpCode = new OtpCodeRequest { otp_code = entryResult };
                        url = _commParams.Url + PASS_AUTH_URL_OTP;
                        var addStepGet = QuickLinkJob.CreateHttpRequest(HttpMethod.Post, url, 20 * 1000, JsonConvert.SerializeObject(otpCode), _commParams);
                        response = await _specificPlatform.HttpWebRequest.Post(addStepGet);

                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // After the OTP is accepted, its redirect is followed. 200 means an
                            // active contract, 302 a temporary one.
                            var getPayments = QuickLinkJob.CreateHttpRequest(HttpMethod.Get, response.RedirectUrl, 0, string.Empty, _commParams);
                            var responseHttp = await _specificPlatform.HttpWebRequest.Get(getPayments);
                            result = new AuthenticatedResult { SessionCookies = authCookie };
                            if (responseHttp.StatusCode == HttpStatusCode.OK)
                            {
                                result.ExecutionResult = await processContinue("User logged in successfully - active contract");
                            }
                            else if (responseHttp.StatusCode == HttpStatusCode.Found)
                            {
                                result.ExecutionResult = await processContinue("User logged in - temp contract");
                            }
                            else
                            {
                                result.ExecutionResult = await processNetworkCommError(response.StatusCode.ToString(), response.XmlData, (int)response.StatusCode, 99);
                            }
                        }
                        else
                        {
                            result = new AuthenticatedResult { ExecutionResult = await handleNoOKStatus((int)response.StatusCode) };
                        }
                    }
                    else
                    {
                        result = await performSmartLogin(response, batchLogItem);
                    }
                }
                else
                {
                    // A non-OK first response becomes a general error whose text comes from the
                    // login-scenario error table.
                    result = new AuthenticatedResult { ExecutionResult = await handleNoOKStatus((int)response.StatusCode) };
                }
            }
            catch (Exception e)
            {
                if (result == null)
                    result = new AuthenticatedResult();
                result.ExecutionResult = await processGeneralError("Error while trying to login - caught in login manager", e);
            }

            return result;
        }

        /// <summary>
        /// Looks up the status in the login-scenario message table and wraps it as a general error
        /// with no exception attached.
        /// </summary>
        public async Task<ExeResult> handleNoOKStatus(int status)
        {
            return await base.processGeneralError("Error in network communication, status code : " + ErrorCodesAndMessages.GetMessage(ECommScenario.eLogin, status), null);
        }

        /// <summary>
        /// Prompts with the card id and position filled into the resource text. If the user
        /// cancels, a fixed string is returned in place of a code, and the caller posts it like any
        /// other code.
        /// </summary>
        public async Task<String> GetMatrixCardEntry(string cardId, string position)
        {
            var codeResponse = await _quickLinkDialogManager.InnerManager.GetCodeTask(QuestionType.MatrixTan, _contract.Contract,_batchLog ,
               string.Format(Resources.StringResource.QL_MatrixEnterCode, position, cardId),Guid.Empty);
            
            if (!codeResponse.IsCanceled)
                return codeResponse.Code;
            else
                return "ABCD";
        }

        /// <summary>
        /// Reads the server's expiry time and poll interval, starts polling, and at the same time
        /// shows the photo-TAN dialog.
        /// </summary>
        protected async Task<AuthenticatedResult> performSmartLogin(XHelper.ServiceContracts.Data.XHttpWebResponse xWebResponse, BatchLogItemDTO batchLogItem)
        {
            await ValnerelLogger.DebugTask(LogType, "Perform smart login : {0}", xWebResponse.XmlData);
            var result = new AuthenticatedResult { SessionCookies = xWebResponse.Cookies };
            var response = JsonConvert.DeserializeObject<SmartLoginV1Response>(xWebResponse.XmlData);
            var expDateTime = DateTime.Parse(response.timeout);
            // Seconds left until the server's timeout. For example, an expiry 90 s ahead gives 90,
            // which at the default 3 s interval allows up to 30 polls. The cast truncates
            // fractions.
            var timeout = (int)(expDateTime.ToUniversalTime() - DateTime.Now.ToUniversalTime()).TotalSeconds;
            // A missing poll_interval means 3 seconds. A present value must be an integer string.
            var interval = (response.poll_interval == null ? 3 : int.Parse(response.poll_interval));

            await ValnerelLogger.DebugTask(LogType, "Starting pooling thread :");
            // Not awaited, so polling runs while the dialog below is open. A poll that sees OK or
            // Gone closes the dialog itself.
            var poolingThreadResponse = poolingThreadFn(interval, timeout, xWebResponse.Cookies);

            // If the dialog ends with IspTerminate, the result is forced to code 77 and terminate,
            // and _cancelInDialog stops the polling loop at its next check. The polling task is
            // left unawaited.
            if ((await _quickLinkDialogManager.GetPhotoTanChallenge(string.Empty, string.Empty, _contract.Contract, batchLogItem)).ExeResult.Status == ExeStatus.IspTerminate)
            {
                result.ExecutionResult = await processGeneralError(Resources.StringResource.QL_CanceledByUser, null);
                result.ExecutionResult.BankResponse.Code = "77";
                result.ExecutionResult.Status = ExeStatus.IspTerminate;
                result.ExecutionResult.Result.ResultCode = 77;
                _cancelInDialog = true;
                return result;
            }

            // The last poll response is used to decide the outcome: OK continues to the second
            // step, Gone is treated as user cancel with code 77, and anything else is an error
            // with code 99.
            var poolingResponse = await poolingThreadResponse;
            await ValnerelLogger.DebugTask(LogType, "Pooling response : {0}", poolingResponse.XmlData);

            if (poolingResponse.StatusCode == HttpStatusCode.OK)
            {
                await processSecondStepLogin(poolingResponse.RedirectUrl, xWebResponse.Cookies, result, _commParams);
            }
            else if (poolingResponse.StatusCode == HttpStatusCode.Gone)
            {
                result.ExecutionResult = await processNetworkCommError(StringResource.QL_CanceledByUser, poolingResponse.XmlData, (int)poolingResponse.StatusCode, 77);
                result.ExecutionResult.Result.ResultCode = 77;
            }
            else
            {
                result.ExecutionResult = await processNetworkCommError("Error while pooling : " + ErrorCodesAndMessages.GetMessage(ECommScenario.eChallenge, (int)poolingResponse.StatusCode), poolingResponse.XmlData, (int)poolingResponse.StatusCode, 99);
            }

            return result;
        }

        /// <summary>
        /// Follows the redirect from a successful poll. Session cookies are set only on 200. A 302
        /// still continues, with the login-active message.
        /// </summary>
        private async Task processSecondStepLogin(string redirectUrl, CookieCollection cookies_, AuthenticatedResult result, QuickLinkParams qlParams)
        {
            var addStepGet = QuickLinkJob.CreateHttpRequest(HttpMethod.Get, redirectUrl, 0, string.Empty, qlParams);
            await ValnerelLogger.DebugTask(LogType, "Second step login, URL : {0} ", redirectUrl);
            var response = await _specificPlatform.HttpWebRequest.Get(addStepGet);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                result.SessionCookies = cookies_;
                result.ExecutionResult = await processContinue("User logged in successfully - active contract");
            }
            else if (response.StatusCode == HttpStatusCode.Found)
            {
                result.ExecutionResult = await processContinue(StringResource.QL_Challenge_LoginActive);
            }
            else
            {
                result.ExecutionResult = await processNetworkCommError(ErrorCodesAndMessages.GetMessage(ECommScenario.eChallenge, (int)response.StatusCode), response.XmlData, (int)response.StatusCode, -99);
            }
        }

        /// <summary>
        /// Polls the smart-login URL with the session cookies. Each request's timeout equals the
        /// poll interval. Each round subtracts the interval from the remaining seconds and waits
        /// that long.
        /// </summary>
        protected async Task<XHelper.ServiceContracts.Data.XHttpWebResponse> poolingThreadFn(int interval, int timeout, CookieCollection cookies_)
        {
            var url = _commParams.Url + SMART_LOGIN_POOL_URL;
            var poolingRequest = QuickLinkJob.CreateHttpRequest(HttpMethod.Get, url, interval * 1000, String.Empty, _commParams);
            poolingRequest.Cookies = cookies_;
            XHelper.ServiceContracts.Data.XHttpWebResponse poolResponse = null;
           
            // Stops when the time runs out or the dialog was cancelled. If neither OK nor Gone
            // arrives, the last response is returned as it stands.
            while (timeout > 0 && !_cancelInDialog)
            {
                poolResponse = await _specificPlatform.HttpWebRequest.Get(poolingRequest);
                if (poolResponse.StatusCode == HttpStatusCode.OK)
                {
                    // Closing the dialog from here and setting BackgroundClose lets the dialog
                    // side tell a server-driven close apart from a user action.
                    await _valnerelIntraService.CloseDialogWindow("Default");
                    _quickLinkDialogManager.BackgroundClose = true;
                    break;
                }
                else if (poolResponse.StatusCode == HttpStatusCode.Gone)
                {
                    await ValnerelLogger.DebugTask(LogType, StringResource.QL_Challenge_RejectedByUser);
                    await _valnerelIntraService.CloseDialogWindow("Default");
                    _quickLinkDialogManager.BackgroundClose = true;
                    break;
                }
                timeout -= interval;
                // Waits the interval between polls without blocking the thread.
                await System.Threading.Tasks.Task.Delay(interval * 1000);
            }
            // Null if the loop never ran, that is when timeout started at zero or below or the
            // dialog was already cancelled.
            return poolResponse;
        }


        /// <summary>
        /// Posts to the logout URL with the session cookies and a 20-second timeout. Only a 200
        /// response counts as a successful logout.
        /// </summary>
        public async Task<ExeResult> Logout(CookieCollection cookies)
        {
            var url = _commParams.Url + LOGOUT_URL_V1;
            ExeResult logout = null;
            await ValnerelLogger.DebugTask(LogType, "Posting logout, url = {0}", url);
            var logoutHttp = QuickLinkJob.CreateHttpRequest(HttpMethod.Post, url, 20 * 1000, string.Empty, _commParams);
            logoutHttp.Cookies = cookies;
            try
            {
                var response = await _specificPlatform.HttpWebRequest.Post(logoutHttp);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    logout = await processContinue("Logged off successfully");
                }
                else
                {
                    logout = await processNetworkCommError("Error in posting logout request :" + ErrorCodesAndMessages.GetMessage(ECommScenario.eLogout, (int)response.StatusCode), response.XmlData, (int)response.StatusCode, 99);
                }
            }
            catch (Exception e)
            {
                await processGeneralError("Error when trying to logout", e);
            }
            return logout;
        }

        /// <summary>
        /// Maps three contract bank ids to fixed query values. For example, "790" gives "5", and
        /// any other id gives "9".
        /// </summary>
        public string getLocalBankNumberOnBankId(string bankIdFromContract)
        {
            if (bankIdFromContract == "790")
                return "5";
            if (bankIdFromContract == "8307")
                return "74";
            if (bankIdFromContract == "8396")
                return "41";

            return "9"; // default
        }
    }
}
