/*
 * Performs a password login followed by a Cronto PhotoTan confirmation, all in one method and
 * without step objects. ExecuteLogin posts the serialized LoginRequest to the password check. A
 * 200 whose nextAuthStep is CRONTO_OTP_REQUIRED leads to getCrontoChallengeResponse, which fetches
 * the challenge image; the dialog manager then asks the user for the code, and the code is posted
 * to the OTP check. The OTP response decides the ExecutionResult and supplies the session cookies.
 * All three requests share one TORLEVEXParams instance, and failures inside the try block come
 * back in the AuthenticatedResult rather than being thrown.
 */
using XHelper.ServiceContracts.Data;
using System;
using System.Threading.Tasks;
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;
using XHelper.ServiceContracts;
using System.Text;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login
{

    internal class LoginManager : CommResultsHandler, ILLBLogin
    {
        #region members
        /// <summary>
        /// Relative paths appended to _baseUrl: the password check, the Cronto challenge fetch and
        /// the OTP check, used in that order.
        /// </summary>
        public const string PASS_AUTH_URL = "/login/thirdparty/authentication/password/check/";
        public const string CRONTO_AUTH_URL = "/login/thirdparty/authentication/cronto/challenge/";
        public const string CRONTO_OTP_CHECK = "/login/thirdparty/authentication/cronto/otp/check/";

        public const string LOGOUT_URL = "";

        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IHelperManager _specificPlatform;
        private readonly String _swCode;
        private readonly String _swVersion;
        private readonly String _languageCode;

        private readonly TORLEVEXDialogManager _dialogManager;
        private TORLEVEXContractDTO _contract;
        private BatchLogDTO _batchLog;
        private string _baseUrl;

        #endregion

        #region Constructor

        /// <summary>
        /// Takes the same dependencies as KeyPairLoginManager; baseUrl is prefixed unchanged to
        /// every path constant.
        /// </summary>
        public LoginManager(TORLEVEXContractDTO torlevexContract, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, BatchLogDTO batchLog, String languageCode, String getSwCode, String getSwVersion, string baseUrl)
            : base(valnerelLogger, logType)
        {
            _valnerelIntraService = valnerelIntraService;
            _specificPlatform = specificPlatform;
            _languageCode = languageCode;
            _swCode = getSwCode;
            _swVersion = getSwVersion;
            _batchLog = batchLog;
            _contract = torlevexContract;
            _baseUrl = baseUrl;
            _dialogManager = new TORLEVEXDialogManager(_valnerelIntraService, specificPlatform, valnerelLogger, logType, _batchLog, null, new DialogManager(valnerelIntraService, valnerelLogger));
        }
        #endregion

        public async Task<AuthenticatedResult> ExecuteLogin(LoginRequest torlevexLoginRequest, BatchLogItemDTO batchLogItem)
        {
            // The result starts out empty.
            AuthenticatedResult result_ = new AuthenticatedResult();

            // The same params instance is passed to all three requests built by this method,
            // including the one in getCrontoChallengeResponse.
            TORLEVEXParams params_ = new TORLEVEXParams();

            string url_ = _baseUrl + PASS_AUTH_URL;
            // The whole LoginRequest, password included, is serialized as the body; only the user
            // name goes into the debug log.
            string payload_ = JsonConvert.SerializeObject(torlevexLoginRequest);

            await _logManager.DebugTask(_logType, "Posting login reuqest, url: {0}, user: {1}", url_, torlevexLoginRequest.username);

            XHttpWebRequestPar webRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Post, url_, null, payload_, params_);
            try
            {
                XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Post(webRequest_);
                //std response from Post is 
                // 200 with 'attributes.nextAuthStep : 'Waiting for OTP verification
                // 401 "Invalid username or password. You have 9 attempts remaining. The 'PASSWORD' resource does not exist."
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    await _logManager.DebugTask(_logType, "Login response 1st step, StatusCode : {0}, Message : {1}", response_.StatusCode.ToString(), response_.XmlData);
                    // Only CRONTO_OTP_REQUIRED leads on to the photo code. Any other next step is
                    // logged and reported as an error.
                    if (JsonConvert.DeserializeObject<LoginResponse>(response_.XmlData).data.attributes.nextAuthStep == "CRONTO_OTP_REQUIRED")
                    {
                        // Returns null when the GET throws or answers with a status other than
                        // 200, so the null check below covers both cases.
                        CrontoChallengeResponse crontoResponse_ = await getCrontoChallengeResponse(params_);

                        if (crontoResponse_ != null)
                        {
                            // The user sees the challenge image under the given file name and
                            // types the code shown. An empty ResponseCode is treated as a cancel,
                            // and a null challengeResponse_ would throw and end in the catch.
                            ChallengeUserInput challengeResponse_ = await _dialogManager.GetPhotoTanChallenge(crontoResponse_.crontoData.crontoAttrs.challengeImage, "PhotoTan.000.png", _contract.Contract, batchLogItem);
                            if (!String.IsNullOrEmpty(challengeResponse_.ResponseCode))
                            {
                                OtpCheckRequest otpCheckRequest = new OtpCheckRequest()
                                {
                                    otp = challengeResponse_.ResponseCode
                                };
                                string payload_Check = JsonConvert.SerializeObject(otpCheckRequest);
                                string urlCrontoOtpCheck = _baseUrl + CRONTO_OTP_CHECK;
                                // Sent with the same params_ instance as the password post.
                                XHttpWebRequestPar otpCheckRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Post, urlCrontoOtpCheck, null, payload_Check, params_);

                                await _logManager.DebugTask(_logType, "POST, url = {0}", urlCrontoOtpCheck);
                                XHttpWebResponse otpResponse_ = await _specificPlatform.HttpWebRequest.Post(otpCheckRequest_);
                                await _logManager.DebugTask(_logType, "OtpCheck response, status = {0}, response body = ", otpResponse_.StatusCode.ToString(), otpResponse_.XmlData);

                                // A 200 alone does not mean success here; the errors list in the
                                // body decides. Any 200 with an errors list present is fatal, even
                                // an empty list, and an empty list yields an empty description.
                                if (otpResponse_.StatusCode == System.Net.HttpStatusCode.OK)
                                {
                                    LoginResponse loginResponse_ = JsonConvert.DeserializeObject<LoginResponse>(otpResponse_.XmlData);
                                    // This assigns into the ExecutionResult already held by
                                    // result_, whereas the error branches replace it. The raw body
                                    // and the status name "OK" are kept as the bank response.
                                    result_.ExecutionResult.BankResponse = new BankResponse()
                                    {
                                        Message = otpResponse_.XmlData,
                                        Code = otpResponse_.StatusCode.ToString()
                                    };
                                    if (loginResponse_.errors == null)
                                    {
                                        result_.ExecutionResult.Status = ExeStatus.IspContinue;
                                        result_.ExecutionResult.Result = new Contracts.BankProtocols.Result()
                                        {
                                            ResultCode = (int)otpResponse_.StatusCode,
                                            ResultDescription = "Login OK"
                                        };
                                        // The session cookies come from the OTP check response,
                                        // not from the password post.
                                        result_.SessionCookies = otpResponse_.Cookies;
                                    }
                                    else
                                    {
                                        result_.ExecutionResult.Status = ExeStatus.IspFatalError;
                                        result_.ExecutionResult.Result = new Contracts.BankProtocols.Result()
                                        {
                                            ResultDescription = getFormatedErrors(loginResponse_.errors)
                                        };
                                        await _logManager.FatalTask(_logType, result_.ExecutionResult.Result.ResultDescription);
                                    }
                                }
                                else if (otpResponse_.StatusCode == System.Net.HttpStatusCode.BadRequest)
                                {
                                    result_.ExecutionResult = await processGeneralError(StringResource.WrongCode);
                                }
                                else
                                {
                                    result_.ExecutionResult = await processNetworkCommError("Error when posting OTP check", otpResponse_.XmlData, (int)otpResponse_.StatusCode, -1);
                                }
                            }
                            else
                            {
                                result_.ExecutionResult = await processCanceledByUser();
                            }
                        }
                        else
                        {
                            result_.ExecutionResult = await processGeneralError("Cronto response was null");
                        }
                    }
                    else
                    {
                        await _logManager.DebugTask(_logType, "No second login step ?!?");
                        result_.ExecutionResult = await processGeneralError("Unexpected next login step");
                    }
                }
                else
                {
                    result_.ExecutionResult = await processNetworkCommError("Problem with initial login request", string.IsNullOrEmpty(response_.XmlData) ? string.Empty : response_.XmlData, (int)response_.StatusCode, -99);
                }
            }
            catch (Exception exc)
            {
                result_.ExecutionResult.Status = ExeStatus.IspFatalError;
                await _logManager.FatalExceptionTask(_logType, exc, "Generic exception caught while trying to authenticate!");
            }

            return result_;
        }

        /// <summary>
        /// Same DELETE as KeyPairLoginManager.Logout, but the URL is logged first.
        /// </summary>
        public async Task Logout()
        {
            string url_ = _baseUrl + "/login/thirdparty/authentication/";
            await _logManager.DebugTask(_logType, "logging out session, DELETE : {0}", url_);
            await _specificPlatform.HttpWebRequest.Delete(url_);
        }

        /// <summary>
        /// Fetches the Cronto challenge with a GET, and only a 200 body is deserialized. A non-200
        /// status leaves the result null; an exception is logged as fatal and also yields null, so
        /// the caller handles a single null case.
        /// </summary>
        protected async Task<CrontoChallengeResponse> getCrontoChallengeResponse(TORLEVEXParams params_)
        {
            CrontoChallengeResponse cResponse_ = null;
            await _logManager.DebugTask(_logType, "Entered 'getCrontoChallengeResponse'");
            string url_ = _baseUrl + CRONTO_AUTH_URL;
            XHttpWebRequestPar crontoRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Get, url_, null, string.Empty, params_);
            try
            {
                await _logManager.DebugTask(_logType, " initiate GET : {0}", url_);
                XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Get(crontoRequest_);

                await _logManager.DebugTask(_logType, "server response : status = {0}, responseBody = ", response_.StatusCode.ToString(), response_.XmlData);
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    cResponse_ = JsonConvert.DeserializeObject<CrontoChallengeResponse>(response_.XmlData);
                }
            }
            catch (Exception exc)
            {
                await _logManager.FatalExceptionTask(_logType, exc, "Error attempting to get and deserialize CrontoChallengeResponse");
            }

            return cResponse_;
        }

        /// <summary>
        /// Builds one line per error in the form "Error: id, Code: code, Status: status", joined
        /// with line breaks. With two errors, the constructor writes the first and the loop appends
        /// a break and then the second, so the text has no leading or trailing break. An empty list
        /// returns an empty string; the only caller passes a list it has checked is not null.
        /// </summary>
        protected string getFormatedErrors(List<Error> errors)
        {
            if (errors.Count > 0)
            {
                StringBuilder stb = new StringBuilder(string.Format("Error: {0}, Code: {1}, Status: {2}", errors[0].id, errors[0].code, errors[0].status.ToString()));
                if (errors.Count > 1)
                {
                    for (int i = 1; i < errors.Count; i++)
                    {
                        stb.AppendLine().Append(string.Format("Error: {0}, Code: {1}, Status: {2}", errors[i].id, errors[i].code, errors[i].status.ToString()));
                    }
                }
                return stb.ToString();
            }
            else
                return string.Empty;

        }
    }
}
