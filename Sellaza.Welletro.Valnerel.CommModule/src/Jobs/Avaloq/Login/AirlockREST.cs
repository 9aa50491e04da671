/*
 * Logs a user into a bank's REST login service over HTTP and leaves the session cookies on the
 * shared manager for later requests. ExecuteLogin first fetches the CSRFT759-S protection cookie
 * when secured login is on. It then optionally makes an access call and posts the serialized
 * credentials. On a 200 it follows the server's nextAuthStep values through option, phone-number
 * and device choice dialogs, and ends with a push, photo, SMS or matrix code check. On success the
 * first response cookie becomes LoginCookie, and GetXsrfCookieAsync then uses it to fetch the XSRF
 * cookie, so that call must come after the assignment. Every request is built from the one shared
 * _avaloqParams, and inside ExecuteLogin's try block failures become ExecutionResult values
 * through the inherited process* helpers instead of propagating.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using LoginRequest = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq.LoginRequest;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq.Login
{
    /// <summary>
    /// Login handler for the REST login flow. logManager, logType and the process* result builders
    /// it uses come from CommResultsHandler, which receives the logger and log type through the
    /// base constructor call below.
    /// </summary>
    public class AirlockREST : CommResultsHandler, IAvaloqLogin, IUserInputHandler
    {
        /// <summary>
        /// Shared manager that supplies BaseUrl and the UseSecuredRestLogin switch, and receives
        /// LoginCookie and XsrfCookie. This class both reads and writes it, so changes made here,
        /// such as switching secured login off, stay visible to every other user of the same
        /// manager after this object's calls return.
        /// </summary>
        private IAvaloqManager _avaloqManager;
        /// <summary>
        /// Platform access used for every HTTP Get, Post and Delete in this class, and read once
        /// for proxy settings when _avaloqParams is built.
        /// </summary>
        private IHelperManager _specificPlatform;
        private XHelper.ServiceContracts.ILogger _injectLogger;
        /// <summary>
        /// Shows the selection, TAN, confirmation and photo dialogs. A null return from a selection
        /// dialog is treated as a user cancel.
        /// </summary>
        private DialogManager _dialogManager;
        /// <summary>
        /// Its Contract is passed to every dialog, and its BankId chooses the HTTP verb in
        /// GetCsrfT759sCookieAsync.
        /// </summary>
        private AvaloqContractDTO _avaloqContract;
        /// <summary>
        /// Batch log passed to every dialog call so the prompts are tied to the running batch.
        /// </summary>
        private BatchLogDTO _batchLog;
        /// <summary>
        /// Returned as is by GetLanguageCode. Nothing in this class changes it after construction.
        /// </summary>
        private string _languageCode;

        /// <summary>
        /// Request parameters created once in the constructor and passed to every CreateHttpRequest
        /// call. GetCsrfT759sCookieAsync adds a header to it, so requests built before and after
        /// that call differ.
        /// </summary>
        private AvaloqParams _avaloqParams;
        private FileManager _fileManager;
        private IValnerelIntraService _valnerelIntra;

        /// <summary>
        /// Step counter that only feeds log lines and error message text. Its value never decides
        /// which request is sent or which branch runs.
        /// </summary>
        private int loginStep;

        /// <summary>
        /// Stores the collaborators and builds the dialog manager and the request parameters. No
        /// network call happens until ExecuteLogin runs.
        /// </summary>
        public AirlockREST(IAvaloqManager avaloqManager, AvaloqContractDTO avaloqContract, IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, BatchLogDTO batchLog, string languageCode) : base(valnerelLogger, logType)
        {
            _avaloqManager = avaloqManager;
            _avaloqContract = avaloqContract;
            _specificPlatform = specificPlatform;
            // The logger is cast to the concrete ValnerelLogManager. Passing any other
            // IValnerelLogManager implementation makes this line throw InvalidCastException, and
            // the constructor fails.
            _injectLogger = new AvaloqLogWrapper((ValnerelLogManager)valnerelLogger);
            _valnerelIntra = valnerelIntraService;
            // The dialog manager gets the same intra service and logger that this class uses.
            _dialogManager = new DialogManager(valnerelIntraService, valnerelLogger);
            _batchLog = batchLog;
            _languageCode = languageCode;
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);

            // Must stay after the _specificPlatform assignment, because InitializeAvaloqParams
            // reads that field to get the proxy settings.
            _avaloqParams = InitializeAvaloqParams();
        }

        /// <summary>
        /// Runs the whole login and returns an AuthenticatedResult. ExecutionResult.Status is set
        /// to IspContinue only after a final code check or push poll returns 200 with no errors
        /// list. That status is lost if the XSRF step then fails: two branches rebuild the result,
        /// and the other two set IspFatalError in place. Every other path fills ExecutionResult
        /// through a process* helper.
        /// </summary>
        public async Task<AuthenticatedResult> ExecuteLogin(LoginRequest request, BatchLogItemDTO batchLogItem)
        {
            // loginStep is an instance field and is never reset, so the step numbers in the log
            // keep counting across repeated logins on the same object.
            await logManager.DebugTask (logType, "Entered AirlockRest.ExecuteLogin").ConfigureAwait (true);
            // Failure paths replace ExecutionResult with the object a process* helper returns.
            // Success paths instead fill in the ExecutionResult this object already holds.
            AuthenticatedResult authenticatedResult = new AuthenticatedResult();
            // Starts as the password endpoint and is overwritten by each choice step, so after a
            // choice step it no longer holds the password URL.
            string url = _avaloqManager.BaseUrl + AvaloqConstants.PASS_AUTH_URL;

            // Runs before the try block, so an exception while serializing the request propagates
            // to the caller instead of becoming an error result. The password itself is sent in
            // this payload but never written to the log.
            var requestSerialized = Newtonsoft.Json.JsonConvert.SerializeObject (request);

            // These three are declared outside the steps and reused by them. httpResponse always
            // holds the latest response and feeds the error text of the step that failed.
            LoginResponse resultJObject = null;
            XHttpWebRequestPar httpRequest = null;
            XHttpWebResponse httpResponse = null;
            try
            {

                // The protection cookie has to be fetched before any login request. It puts the
                // X-CSRFT759 header into _avaloqParams, and every later request is built from
                // those params.
                if (!await GetCsrfT759sCookieAsync().ConfigureAwait (true))
                {
                    // Without the protection cookie the credentials are never posted. The login
                    // ends with the invalid-response resource text.
                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.ServerResponseInvalidOrCannotBeProcessed);
                    return authenticatedResult;
                }

                // The access call is made only when the ACCESS_CALL constant is not blank.
                // Otherwise the flow goes straight to the credential check.
                if (!string.IsNullOrWhiteSpace(AvaloqConstants.ACCESS_CALL))
                {
                    await logManager.DebugTask (logType, "Login step {0} request (access call), url: \"{1}\", user: \"{2}\"", ++loginStep, _avaloqManager.BaseUrl + AvaloqConstants.ACCESS_CALL,
                        request.username).ConfigureAwait (true);
                    // Built from the shared params, so it already carries the X-CSRFT759 header
                    // when the cookie step added one.
                    httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, _avaloqManager.BaseUrl + AvaloqConstants.ACCESS_CALL, payload: string.Empty,
                        avaloqParams: _avaloqParams);
                    httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                    // Here 401 is the expected answer to the access call. Any other status,
                    // including 200, ends the login as a communication error.
                    if (httpResponse.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        // The error text includes the current step number, and the response body
                        // is passed along, with an empty string when the body is null or empty.
                        authenticatedResult.ExecutionResult = await processNetworkCommError (string.Format ("Login step {0} (access call) failed!", loginStep),
                            !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty,
                            (int) httpResponse.StatusCode, -99);
                        return authenticatedResult;
                    }
                }

                // Only the username goes into the log, never the serialized password payload.
                await logManager.DebugTask (logType, "Login step {0} request (check username/password), url: \"{1}\", user: \"{2}\"", ++loginStep, url, request.username).ConfigureAwait (true);
                // The payload is the JSON of the whole LoginRequest, serialized once above.
                httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: requestSerialized, avaloqParams: _avaloqParams);

                httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);

                // The full response body is written to the debug log.
                await logManager.DebugTask (logType, "Login step {0} response (check username/password), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, httpResponse.StatusCode.ToString (), httpResponse.XmlData)
                    .ConfigureAwait (true);

                // Only a 200 enters the multi-step authentication chain. 403, 400 and any other
                // status go to the outer else near the end of the method.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        // Parse failures are caught locally so they report the invalid-response
                        // resource text. A body that parses but has no data or attributes raises a
                        // null reference at the nextAuthStep check, and the outer catch handles
                        // it.
                        resultJObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse> (httpResponse.XmlData);
                    }
                    catch 
                    {
                        authenticatedResult.ExecutionResult = await processGeneralError (StringResource.ServerResponseInvalidOrCannotBeProcessed);
                        return authenticatedResult;
                    }

                    // The server can chain choice steps in this order: option selection, then
                    // phone-number choice, then device choice. Each block replaces resultJObject,
                    // so the next check reads the newest nextAuthStep, and the final OTP or matrix
                    // step is handled by the if/else chain below.
                    if (resultJObject.data.attributes.nextAuthStep == "SELECTION_REQUIRED")
                    {
                        await logManager.DebugTask (logType, "Login step {0} response (authentication choice detected), Logintype: \"{1}\"", ++loginStep, resultJObject.data.attributes.nextAuthStep).ConfigureAwait (true);

                        // The password URL is no longer needed, so url is reused for the options
                        // request.
                        url = _avaloqManager.BaseUrl + AvaloqConstants.OPTIONS_RETRIEVE;
                        await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url, string.Empty).ConfigureAwait (true);
                        // The options list is requested with an empty POST body on the same shared
                        // params.
                        httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                        httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            await logManager.DebugTask (logType, "Login step {0} response (retrieve authentication options), StatusCode: \"{1}\", Message: \"{2}\"",
                                    ++loginStep, httpResponse.StatusCode.ToString (), httpResponse.XmlData)
                                .ConfigureAwait (true);
                            // There is no local try here. A body that is not valid JSON throws
                            // into the outer catch, while valid JSON without data is caught by the
                            // null check below.
                            var optionsRetrieveResult = JsonConvert.DeserializeObject<OptionsRetrieveResponse>(httpResponse.XmlData);

                            if (optionsRetrieveResult.data == null)
                            {
                                authenticatedResult.ExecutionResult = await processGeneralError (string.Format ("Deserializing of 'OptionsRetrieveResponse' failed! Data: \"{0}\"", httpResponse.XmlData));
                                return authenticatedResult;
                            }

                            // The list keeps the server's order, and it is the list the user sees
                            // when more than one option exists.
                            var availableDeviceChallenges = new List<Token>();
                            foreach (OptionsRetrieveData data in optionsRetrieveResult.data)
                            {
                                Token token;
                                // MTAN and MATRIX get localized dialog texts, while any other id
                                // is shown raw. In every case TokenChallenge keeps the raw id,
                                // because that id is what goes back to the server.
                                switch (data.id)
                                {
                                    case "MTAN":
                                        token = new Token {Value = StringResource.LoginWithSmsDialogText, TokenChallenge = data.id};
                                        break;
                                    case "MATRIX":
                                        token = new Token {Value = StringResource.LoginWithMatrixDialogText, TokenChallenge = data.id};
                                        break;
                                    default:
                                        token = new Token {Value = data.id, TokenChallenge = data.id};
                                        break;
                                }

                                availableDeviceChallenges.Add(token);
                            }

                            string deviceChallenge = null;
                            // With exactly one option the user is not asked. With zero options the
                            // dialog is shown with an empty list.
                            if (availableDeviceChallenges.Count == 1)
                            {
                                deviceChallenge = availableDeviceChallenges[0].TokenChallenge;
                            }
                            else
                            {
                                // The chosen Token comes back from the dialog, and a null result
                                // means the user cancelled.
                                var userResponse = await _dialogManager.SelectLoginTypeTask(_avaloqContract.Contract, _batchLog, availableDeviceChallenges);
                                if (userResponse == null)
                                {
                                    authenticatedResult.ExecutionResult = await processCanceledByUser();
                                    return authenticatedResult;
                                }

                                deviceChallenge = userResponse.TokenChallenge;
                            }

                            // OPTIONS_SELECT is a format string whose {0} is filled with the
                            // chosen id. Picking "MTAN", for example, puts "MTAN" into that slot
                            // and appends the result to BaseUrl.
                            url = _avaloqManager.BaseUrl + string.Format(AvaloqConstants.OPTIONS_SELECT, deviceChallenge);
                            await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url, string.Empty).ConfigureAwait (true);
                            httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                            httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                            if (httpResponse.StatusCode == HttpStatusCode.OK)
                            {
                                await logManager.DebugTask (logType, "Login step {0} response (select authentication option), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep,
                                    httpResponse.StatusCode.ToString (), httpResponse.XmlData).ConfigureAwait (true);
                                try
                                {
                                    // Replacing resultJObject here lets the checks below read the
                                    // nextAuthStep that follows the selection, not the one from
                                    // the password step.
                                    resultJObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse> (httpResponse.XmlData);
                                }
                                catch 
                                {
                                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.ServerResponseInvalidOrCannotBeProcessed);
                                    return authenticatedResult;
                                }
                            }
                            else
                            {
                                // A non-200 select ends the login as a communication error, with
                                // the select response body and status.
                                authenticatedResult.ExecutionResult = await processNetworkCommError ("Select authentication options failed!",
                                    !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99);
                                return authenticatedResult;
                            }
                        }
                        else
                        {
                            // This branch is reached when the options list itself could not be
                            // fetched.
                            authenticatedResult.ExecutionResult = await processNetworkCommError ("Query authentication options failed!",
                                !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99);
                            return authenticatedResult;
                        }
                    }

                    // A separate if, not an else-if, so this runs both straight after the password
                    // step and after an option selection.
                    if (resultJObject.data.attributes.nextAuthStep == "MTAN_TOKEN_CHOICE_REQUIRED")
                    {
                        await logManager.DebugTask (logType, "Login step {0} response (mtan choice detected), Logintype: \"{1}\"", ++loginStep, resultJObject.data.attributes.nextAuthStep).ConfigureAwait (true);

                        // The phone-number list is fetched with an empty POST to its own endpoint.
                        url = _avaloqManager.BaseUrl + AvaloqConstants.MTAN_TOKENS_RETRIEVE;
                        await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url, string.Empty).ConfigureAwait (true);
                        httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                        httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            await logManager.DebugTask (logType, "Login step {0} response (retrieve mtan tokens), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, httpResponse.StatusCode.ToString (),
                                httpResponse.XmlData)
                                .ConfigureAwait (true);
                            // Same parsing rules as the options list: invalid JSON reaches the
                            // outer catch, and a missing data member is caught on the next line.
                            MtanRetrieveResponse mtanRetrieveResult = JsonConvert.DeserializeObject<MtanRetrieveResponse>(httpResponse.XmlData);
                            if (mtanRetrieveResult.data == null)
                            {
                                authenticatedResult.ExecutionResult = await processGeneralError (string.Format ("Deserializing of 'MtanRetrieveResponse' failed! Data: \"{0}\"", httpResponse.XmlData));
                                return authenticatedResult;
                            }

                            List<Token> availableMtanTokens = new List<Token>();
                            foreach (MtanRetrieveData data in mtanRetrieveResult.data)
                            {
                                // The number is what the user sees, and the id is what gets sent
                                // back in the select URL.
                                Token token = new Token {Value = data.attributes.number, TokenChallenge = data.id};
                                if (data.attributes.defaultNumber)
                                {
                                    // The default entry is put first, so it is at index 0 in the
                                    // selection list.
                                    availableMtanTokens.Insert(0, token);
                                }
                                else
                                {
                                    availableMtanTokens.Add(token);
                                }
                            }

                            string mTanChallenge = null;
                            // A single number is chosen without asking, whether or not it is
                            // flagged as the default.
                            if (availableMtanTokens.Count == 1)
                            {
                                mTanChallenge = availableMtanTokens[0].TokenChallenge;
                            }
                            else
                            {
                                // More than one number, or none at all, opens the number dialog. A
                                // null result means the user cancelled.
                                var userResponse = await _dialogManager.SelectNumberTask(_avaloqContract.Contract, _batchLog, availableMtanTokens);
                                if (userResponse == null)
                                {
                                    authenticatedResult.ExecutionResult = await processCanceledByUser();
                                    return authenticatedResult;
                                }

                                mTanChallenge = userResponse.TokenChallenge;
                            }

                            // The chosen number's id is filled into the {0} of MTAN_TOKENS_SELECT.
                            url = _avaloqManager.BaseUrl + string.Format(AvaloqConstants.MTAN_TOKENS_SELECT, mTanChallenge);
                            await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url, string.Empty).ConfigureAwait (true);
                            httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                            httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                            if (httpResponse.StatusCode == HttpStatusCode.OK)
                            {
                                await logManager.DebugTask (logType, "Login step {0} response (select token), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, httpResponse.StatusCode.ToString (),
                                    httpResponse.XmlData).ConfigureAwait (true);
                                try
                                {
                                    // The response after the number choice replaces resultJObject,
                                    // so the final chain reads its nextAuthStep.
                                    resultJObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse> (httpResponse.XmlData);
                                }
                                catch 
                                {
                                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.ServerResponseInvalidOrCannotBeProcessed);
                                    return authenticatedResult;
                                }
                            }
                            else
                            {
                                // A non-200 number select ends the login with the select response
                                // body and status.
                                authenticatedResult.ExecutionResult = await processNetworkCommError ("Select mtan token failed!",
                                    !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99);
                                return authenticatedResult;
                            }
                        }
                        else
                        {
                            // This branch is reached when the number list itself could not be
                            // fetched.
                            authenticatedResult.ExecutionResult = await processNetworkCommError ("Query mtan tokens failed!", !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty,
                                (int) httpResponse.StatusCode, -99);
                            return authenticatedResult;
                        }
                    }

                    // Also a standalone if, so it can follow an option or number choice in the
                    // same run.
                    if (resultJObject.data.attributes.nextAuthStep == "CRONTO_DEVICE_CHOICE_REQUIRED")
                    {
                        await logManager.DebugTask (logType, string.Format ("Login step {0} response (cronto device choice detected), Logintype: '{1}'", loginStep, resultJObject.data.attributes.nextAuthStep)).ConfigureAwait (false);

                        // The device list is fetched with an empty POST.
                        url = _avaloqManager.BaseUrl + AvaloqConstants.CRONTO_TOKENS_RETRIEVE;
                        await logManager.DebugTask (logType, string.Format ("POST, url = {0}, no payload", url)).ConfigureAwait (false);
                        httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                        httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            await logManager.DebugTask (logType, string.Format ("Login step {0} response (retrieve cronto tokens), StatusCode: \"{1}\", Message: \"{2}\"", loginStep,
                                    httpResponse.StatusCode, httpResponse.XmlData))
                                .ConfigureAwait (true);
                            // Invalid JSON reaches the outer catch, and a missing data member is
                            // caught on the next line.
                            CrontoRetrieveResponse crontoRetrieveResult = JsonConvert.DeserializeObject<CrontoRetrieveResponse>(httpResponse.XmlData);
                            if (crontoRetrieveResult.data == null)
                            {
                                authenticatedResult.ExecutionResult = await processGeneralError (string.Format ("Deserializing of 'CrontoRetrieveResponse' failed! Data: \"{0}\"", httpResponse.XmlData));
                                return authenticatedResult;
                            }

                            List<Token> availableCrontoTokens = new List<Token>();
                            foreach (CrontoRetrieveData data in crontoRetrieveResult.data)
                            {
                                // The label is shown when it is not null or empty, otherwise the
                                // raw id. A device with an empty label and id "d1" is listed as
                                // "d1". Unlike the other lists, TokenType carries the entry's
                                // type.
                                Token token = new Token {Value = !string.IsNullOrEmpty(data.attributes.label) ? data.attributes.label : data.id, TokenChallenge = data.id, TokenType = data.type};
                                // The default device is inserted at index 0, the same way as the
                                // default phone number.
                                if (data.attributes.defaultDevice)
                                {
                                    availableCrontoTokens.Insert(0, token);
                                }
                                else
                                {
                                    availableCrontoTokens.Add(token);
                                }
                            }

                            string crontoChallenge = null;
                            if (availableCrontoTokens.Count == 1)
                            {
                                crontoChallenge = availableCrontoTokens[0].TokenChallenge;
                            }
                            else
                            {
                                // Several devices, or none, open the device dialog. A null result
                                // means the user cancelled.
                                var userResponse = await _dialogManager.SelectDeviceTask(_avaloqContract.Contract, _batchLog, availableCrontoTokens);
                                if (userResponse == null)
                                {
                                    authenticatedResult.ExecutionResult = await processCanceledByUser();
                                    return authenticatedResult;
                                }

                                crontoChallenge = userResponse.TokenChallenge;
                            }

                            // The chosen device id fills the {0} of CRONTO_TOKENS_SELECT.
                            url = _avaloqManager.BaseUrl + string.Format(AvaloqConstants.CRONTO_TOKENS_SELECT, crontoChallenge);
                            await logManager.DebugTask (logType, "POST, url = " + url + ", no payload", url, string.Empty).ConfigureAwait (false);
                            httpRequest = AvaloqJob.CreateHttpRequest (HttpMethod.POST, url, payload: string.Empty, avaloqParams: _avaloqParams);
                            httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest).ConfigureAwait (true);
                            if (httpResponse.StatusCode == HttpStatusCode.OK)
                            {
                                await logManager.DebugTask (logType, string.Format ("Login step {0} response (select cronto device), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, httpResponse.StatusCode,
                                        httpResponse.XmlData))
                                    .ConfigureAwait (false);
                                try
                                {
                                    // The response after the device choice replaces resultJObject,
                                    // which the final chain reads next.
                                    resultJObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse> (httpResponse.XmlData);
                                }
                                catch 
                                {
                                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.ServerResponseInvalidOrCannotBeProcessed);
                                    return authenticatedResult;
                                }
                            }
                            else
                            {
                                // A non-200 device select ends the login with that response body
                                // and status.
                                authenticatedResult.ExecutionResult = await processNetworkCommError ("Select cronto device failed!",
                                    !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99);
                                return authenticatedResult;
                            }
                        }
                        else
                        {
                            // This branch is reached when the device list itself could not be
                            // fetched.
                            authenticatedResult.ExecutionResult = await processNetworkCommError ("Query cronto device failed!",
                                !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99);
                            return authenticatedResult;
                        }
                    }

                    // Start of the final if/else chain. Exactly one of these branches, or the
                    // unsupported-type else, decides the result.
                    if (resultJObject.data.attributes.nextAuthStep == "CRONTO_OTP_REQUIRED")
                    {
                        await logManager.DebugTask (logType, "Login step {0} response (login type detected), Logintype: \"{1}\"", ++loginStep, resultJObject.data.attributes.nextAuthStep).ConfigureAwait (true);

                        // Passes the shared params so the challenge request carries the same
                        // header. A null return means a non-200 status or an exception inside that
                        // method.
                        CrontoChallengeResponse crontoChallengeResponse = await GetCrontoChallengeResponse(_avaloqParams).ConfigureAwait (true);
                        if (crontoChallengeResponse != null)
                        {
                            // When the server reports the challenge as pushed, the code polls for
                            // the app's answer. Otherwise the challenge image is shown and the
                            // user types the code.
                            if (crontoChallengeResponse.crontoData.crontoAttrs.pushed)
                            {
                                // httpResponse1 and challengeResponseResult live outside the loop
                                // so the checks after it can read the last poll.
                                bool waitingForPushResponse = true;
                                LoginResponse challengeResponseResult = null;
                                XHttpWebResponse httpResponse1 = null;
                                
                                // The value this dialog returns is discarded, so polling starts as
                                // soon as the dialog returns.
                                await _dialogManager.GetConfirmationTask(_batchLog, StringResource.Aq_LoginUsingMobile,
                                    StringResource.Aq_LoginAppHint + Environment.NewLine + StringResource.Aq_How2Continue, true);

                                // Polling continues while the server still reports a nextAuthStep,
                                // with a 2.5 s pause between polls. It stops on a non-200 status,
                                // on an errors list, or on a blank nextAuthStep. There is no upper
                                // limit on the number of polls.
                                while (waitingForPushResponse)
                                {
                                    await logManager.DebugTask (logType, "Login step {0} response (polling to cath the WELVALIA Login App response)", ++loginStep).ConfigureAwait (true);

                                    // Each poll rebuilds the same POST to the poll endpoint with
                                    // the shared params.
                                    string url1 = _avaloqManager.BaseUrl + AvaloqConstants.CRONTO_OTP_POLL;
                                    HttpMethod requestType1 = HttpMethod.POST;

                                    XHttpWebRequestPar httpRequest1 = AvaloqJob.CreateHttpRequest (requestType1, url1, payload: null, avaloqParams: _avaloqParams);

                                    await logManager.DebugTask (logType, "Login step {0} request (poll - await 'Login App' response), url: \"{1}\", no payload", ++loginStep, url1).ConfigureAwait (true);

                                    // The loop runs at least once, so httpResponse1 is assigned
                                    // before the checks after the loop read it.
                                    httpResponse1 = await _specificPlatform.HttpWebRequest.Post (httpRequest1).ConfigureAwait (true);

                                    await logManager.DebugTask (logType, "Login step {0} response (poll - await 'Login App' response), StatusCode: \"{1}\", Message: \"{2}\"", loginStep, httpResponse1.StatusCode,
                                            httpResponse1.XmlData)
                                        .ConfigureAwait (true);

                                    if (httpResponse1.StatusCode == HttpStatusCode.OK)
                                    {
                                        // Not wrapped in a local try. A poll body that fails to
                                        // parse, or that has no data, throws into the outer catch
                                        // and ends the login.
                                        challengeResponseResult = JsonConvert.DeserializeObject<LoginResponse>(httpResponse1.XmlData);
                                        // An errors list ends the loop after this poll. The
                                        // nextAuthStep check below still runs on the same
                                        // response.
                                        if (challengeResponseResult.errors != null)
                                        {
                                            waitingForPushResponse = false;
                                        }

                                        // A blank or whitespace nextAuthStep means the server has
                                        // no further step, which ends the polling.
                                        if (String.IsNullOrWhiteSpace (challengeResponseResult.data.attributes.nextAuthStep))
                                        {
                                            waitingForPushResponse = false;
                                        }
                                        else
                                        {
                                            // This blocks the calling thread instead of awaiting.
                                            Thread.Sleep (2500);
                                        }
                                    }
                                    else
                                    {
                                        // Any non-200 poll ends the loop, and the status is then
                                        // mapped below.
                                        waitingForPushResponse = false;
                                    }
                                }

                                // The outcome is taken from the last poll response only.
                                if (httpResponse1.StatusCode == HttpStatusCode.OK)
                                {
                                    // The raw final body and the status text are kept as the bank
                                    // response for the caller.
                                    authenticatedResult.ExecutionResult.BankResponse = new BankResponse {Message = httpResponse1.XmlData, Code = httpResponse1.StatusCode.ToString ()};
                                    if (challengeResponseResult.errors == null)
                                    {
                                        // IspContinue is the success status that the other
                                        // branches also set.
                                        authenticatedResult.ExecutionResult.Status = ExeStatus.IspContinue;
                                        authenticatedResult.ExecutionResult.Result = new Contracts.BankProtocols.Result {ResultCode = (int) httpResponse1.StatusCode, ResultDescription = "Login OK"};

                                        // The session cookie is taken as the first cookie of the
                                        // final response, whatever its name.
                                        _avaloqManager.LoginCookie = GetFirstCookie (httpResponse1.Cookies);
                                        // Needs the LoginCookie assigned on the line just above.
                                        if (!await GetXsrfCookieAsync().ConfigureAwait (true))
                                        {
                                            // A failed XSRF step replaces the whole
                                            // ExecutionResult, so the success status set above is
                                            // lost.
                                            authenticatedResult.ExecutionResult = await processGeneralError ("XSRF Cookie for communication cannot be found!").ConfigureAwait (true);
                                        }
                                    }
                                    else
                                    {
                                        // The server's errors list becomes one message, built as
                                        // described on GetFormatedErrors.
                                        authenticatedResult.ExecutionResult = await processGeneralError (GetFormatedErrors (challengeResponseResult.errors)).ConfigureAwait (true);
                                    }
                                }
                                else if (httpResponse1.StatusCode == HttpStatusCode.BadRequest)
                                {
                                    // A 400 from the last poll is reported with the wrong-code
                                    // resource text.
                                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.WrongCode,
                                        !string.IsNullOrEmpty (httpResponse1.XmlData) ? httpResponse1.XmlData : string.Empty).ConfigureAwait (true);
                                }
                                else
                                {
                                    // Any other non-200 status is reported as a communication
                                    // error with the raw body and status.
                                    authenticatedResult.ExecutionResult = await processNetworkCommError ("Error when posting OTP check", httpResponse1.XmlData,
                                        (int) httpResponse1.StatusCode, -1).ConfigureAwait (true);
                                }
                            }
                            else
                            {
                                // Path for a challenge that was not pushed: the image is shown and
                                // the user types the code.
                                await logManager.DebugTask (logType, "Login step {0} response (show dialog for cronto image)", ++loginStep).ConfigureAwait (true);

                                // This is the only step that passes batchLogItem on. The challenge
                                // image from the server goes to the photo dialog under the given
                                // file name.
                                ChallengeUserInput userResponse = await _dialogManager.GetPhotoTanChallenge(logType, _specificPlatform,
                                    crontoChallengeResponse.crontoData.crontoAttrs.challengeImage, "PhotoTan.000.png", _avaloqContract.Contract, batchLogItem, _batchLog).ConfigureAwait (true);

                                // An empty code from the photo dialog counts as a user cancel.
                                if (!string.IsNullOrEmpty (userResponse.ResponseCode))
                                {
                                    await logManager.DebugTask (logType, "Login step {0} response (show dialog for cronto image), code: \"{1}\"", loginStep, userResponse.ResponseCode).ConfigureAwait (false);

                                    // The code the user typed becomes the otp value of the check
                                    // request.
                                    OtpCheckRequest otpCheckRequest = new OtpCheckRequest {otp = userResponse.ResponseCode};
                                    string url1 = _avaloqManager.BaseUrl + AvaloqConstants.CRONTO_OTP_CHECK;
                                    HttpMethod requestType1 = HttpMethod.POST;

                                    XHttpWebRequestPar httpRequest1 = AvaloqJob.CreateHttpRequest (requestType1, url1, payload: JsonConvert.SerializeObject(otpCheckRequest), avaloqParams: _avaloqParams);

                                    // The typed code is written to the debug log as the payload.
                                    await logManager.DebugTask (logType, "Login step {0} request (check mTan), url: \"{1}\", payload: \"{2}\"", ++loginStep, url1, otpCheckRequest.otp).ConfigureAwait (false);
                                    // httpResponse is reused here, so the check below reads this
                                    // code-check response.
                                    httpResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest1).ConfigureAwait (true);
                                    await logManager.DebugTask (logType, "Login step {0} response (check mTan), StatusCode: \"{1}\", Message: \"{2}\"", loginStep, httpResponse.StatusCode.ToString (),
                                            httpResponse.XmlData)
                                        .ConfigureAwait (false);

                                    // A 200 can still carry an errors list, which is checked
                                    // before the login counts as successful.
                                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                                    {
                                        LoginResponse responseObject = JsonConvert.DeserializeObject<LoginResponse>(httpResponse.XmlData);
                                        authenticatedResult.ExecutionResult.BankResponse = new BankResponse {Message = httpResponse.XmlData, Code = httpResponse.StatusCode.ToString ()};
                                        if (responseObject.errors == null)
                                        {
                                            authenticatedResult.ExecutionResult.Status = ExeStatus.IspContinue;
                                            authenticatedResult.ExecutionResult.Result = new Contracts.BankProtocols.Result {ResultCode = (int) httpResponse.StatusCode, ResultDescription = "Login OK"};

                                            // As in the push path, the first cookie of the
                                            // code-check response becomes the session cookie
                                            // before the XSRF request.
                                            _avaloqManager.LoginCookie = GetFirstCookie (httpResponse.Cookies);
                                            if (!await GetXsrfCookieAsync().ConfigureAwait (true))
                                            {
                                                // A failed XSRF step replaces the success result
                                                // with a general error.
                                                authenticatedResult.ExecutionResult = await processGeneralError ("XSRF Cookie for communication cannot be found!").ConfigureAwait (true);
                                            }
                                        }
                                        else
                                        {
                                            authenticatedResult.ExecutionResult = await processGeneralError (GetFormatedErrors (responseObject.errors)).ConfigureAwait (true);
                                        }
                                    }
                                    else if (httpResponse.StatusCode == HttpStatusCode.BadRequest)
                                    {
                                        // A 400 from the code check means the code was rejected.
                                        authenticatedResult.ExecutionResult = await processGeneralError (StringResource.WrongCode,
                                            !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty).ConfigureAwait (true);
                                    }
                                    else
                                    {
                                        authenticatedResult.ExecutionResult =
                                            await processNetworkCommError ("Error when posting OTP check", httpResponse.XmlData, (int) httpResponse.StatusCode, -1).ConfigureAwait (true);
                                    }
                                }
                                else
                                {
                                    // Reached when the photo dialog returned no code.
                                    authenticatedResult.ExecutionResult = await processCanceledByUser().ConfigureAwait (true);

                                }
                            }
                        }
                        else
                        {
                            // GetCrontoChallengeResponse returned null, which covers both a
                            // non-200 status and an exception inside it.
                            authenticatedResult.ExecutionResult = await processGeneralError ("Cronto response was null").ConfigureAwait (true);
                        }
                    }
                    else if (resultJObject.data.attributes.nextAuthStep == "MTAN_OTP_REQUIRED")
                    {
                        await logManager.DebugTask (logType, "Login step {0} response (login type detected), Logintype: \"{1}\"", ++loginStep, "MTAN_OTP_REQUIRED").ConfigureAwait (false);
                        await logManager.DebugTask (logType, "Login step {0} (show dialog for mTan)", ++loginStep).ConfigureAwait (false);
                        // Asks for the SMS code through the TAN dialog, labelled with the SMS-code
                        // resource text.
                        var userResponse = await _dialogManager.GetTanTask(QuestionType.SmsTan, _avaloqContract.Contract, _batchLog, StringResource.EVVIZA_SMSCodeLabel).ConfigureAwait (true);
                        // A cancel flag or an empty code both lead to the cancel result at the end
                        // of this branch.
                        if (!userResponse.IsCanceled && !string.IsNullOrEmpty (userResponse.Code))
                        {
                            string mTanResponse = userResponse.Code;
                            if (!string.IsNullOrEmpty (mTanResponse))
                            {
                                // The SMS code becomes the otp value of the check request.
                                OtpCheckRequest otpCheckRequest = new OtpCheckRequest {otp = mTanResponse};
                                string url1 = _avaloqManager.BaseUrl + AvaloqConstants.MTAN_OTP_CHECK;
                                HttpMethod requestType1 = HttpMethod.POST;

                                // The check request is built from the shared params, with the
                                // serialized otp request as the payload.
                                XHttpWebRequestPar httpRequest1 = AvaloqJob.CreateHttpRequest(requestType1, url1, payload: JsonConvert.SerializeObject(otpCheckRequest), avaloqParams: _avaloqParams);

                                await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url1, otpCheckRequest.otp).ConfigureAwait (true);
                                // The response goes into a separate variable, so httpResponse
                                // still holds the earlier response.
                                XHttpWebResponse challengeResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest1).ConfigureAwait (true);

                                if (challengeResponse.StatusCode == HttpStatusCode.OK)
                                {
                                    LoginResponse responseObject = JsonConvert.DeserializeObject<LoginResponse>(challengeResponse.XmlData);
                                    authenticatedResult.ExecutionResult.BankResponse = new BankResponse
                                        {Message = challengeResponse.XmlData, Code = challengeResponse.StatusCode.ToString ()};
                                    // Success needs both a 200 and no errors list in the parsed
                                    // body.
                                    if (responseObject.errors == null)
                                    {
                                        authenticatedResult.ExecutionResult.Status = ExeStatus.IspContinue;
                                        authenticatedResult.ExecutionResult.Result = new Contracts.BankProtocols.Result
                                        {
                                            ResultCode = (int) challengeResponse.StatusCode,
                                            ResultDescription = "Login OK"
                                        };

                                        // The first cookie of the SMS-check response becomes the
                                        // session cookie that GetXsrfCookieAsync sends.
                                        _avaloqManager.LoginCookie = GetFirstCookie(challengeResponse.Cookies);
                                        if (!await GetXsrfCookieAsync().ConfigureAwait (true))
                                        {
                                            // Unlike the push and photo branches, a failed XSRF
                                            // step here keeps BankResponse and only overwrites
                                            // Status and Result in place, with IspFatalError.
                                            authenticatedResult.ExecutionResult.Status = ExeStatus.IspFatalError;
                                            authenticatedResult.ExecutionResult.Result =
                                                new Contracts.BankProtocols.Result {ResultCode = -99, ResultDescription = "XSRF Cookie for communication cannot be found!"};
                                        }
                                    }
                                    else
                                    {
                                        authenticatedResult.ExecutionResult = await processGeneralError (GetFormatedErrors (responseObject.errors)).ConfigureAwait (true);
                                    }
                                }
                                else if (challengeResponse.StatusCode == HttpStatusCode.BadRequest)
                                {
                                    // A 400 from the SMS check is reported as a wrong code.
                                    authenticatedResult.ExecutionResult = await processGeneralError (StringResource.WrongCode,
                                        !string.IsNullOrEmpty (challengeResponse.XmlData) ? challengeResponse.XmlData : string.Empty).ConfigureAwait (true);
                                }
                                else
                                {
                                    // Any other status is reported as a communication error with
                                    // the raw body.
                                    authenticatedResult.ExecutionResult =
                                        await processNetworkCommError ("Error when posting mTan check", challengeResponse.XmlData, (int) challengeResponse.StatusCode, -1).ConfigureAwait (true);
                                }
                            }
                            else
                            {
                                authenticatedResult.ExecutionResult = await processGeneralError ("Challenge was empty or null").ConfigureAwait (true);
                            }
                        }
                        else
                        {
                            authenticatedResult.ExecutionResult = await processCanceledByUser();
                        }
                    }
                    else if (resultJObject.data.attributes.nextAuthStep == "MATRIX_RESPONSE_REQUIRED")
                    {
                        await logManager.DebugTask (logType, "Login step {0} response (login type detected), Logintype: \"{1}\"", ++loginStep, "MATRIX_RESPONSE_REQUIRED").ConfigureAwait (false);

                        // Fetches the matrix challenge with the shared params. The method returns
                        // null on a non-200 status or an exception.
                        MatrixChallengeResponse matrixChallengeResponse = await GetMatrixChallengeResponse(_avaloqParams).ConfigureAwait (false);
                        // A null response or an empty challenge array at any level sends the login
                        // to the "Matrix response was null" error.
                        if (matrixChallengeResponse?.matrixData?.matrixAttrs?.challenges?.Length > 0)
                        {
				            await logManager.DebugTask (logType, "Login step {0} (show dialog for matrix)", ++loginStep).ConfigureAwait (false);
                            // The list id is not sent back to the server and only goes into the
                            // prompt text.
                            string listId = matrixChallengeResponse.matrixData.matrixAttrs.listId;
                            // Only the first matrix challenge is asked. The answer is sent as a
                            // one-entry map from challenge to code.
                            string challenge = matrixChallengeResponse.matrixData.matrixAttrs.challenges[0];
                            // The prompt is the MatrixEnterCode resource with the list id as {0}
                            // and the challenge as {1}.
                            var userResponse = await _dialogManager.GetTanTask(QuestionType.MatrixTan, _avaloqContract.Contract, _batchLog, string.Format(StringResource.MatrixEnterCode, listId, challenge)).ConfigureAwait (false);
                            // Cancel or an empty answer leads to the cancel result at the end of
                            // this branch.
                            if (!userResponse.IsCanceled && !string.IsNullOrEmpty (userResponse.Code))
                            {
                                string answer = userResponse.Code;
                                if (!string.IsNullOrEmpty (answer))
                                {
                                    Dictionary<string, string> answers = new Dictionary<string, string>();
                                    // The map always holds exactly one pair. Challenge "A3"
                                    // answered with "57", for example, gives a single entry from
                                    // "A3" to "57".
                                    answers.Add (challenge, answer);

                                    MatrixCheckRequest matrixCheckRequest = new MatrixCheckRequest {challengeResponse = answers};
                                    string url1 = _avaloqManager.BaseUrl + AvaloqConstants.MATRIX_CHECK;
                                    HttpMethod requestType1 = HttpMethod.POST;

                                    XHttpWebRequestPar httpRequest1 = AvaloqJob.CreateHttpRequest (requestType1, url1, payload: JsonConvert.SerializeObject(matrixCheckRequest), avaloqParams: _avaloqParams);

                                    await logManager.DebugTask (logType, "POST, url = {0}, payload = {1}", url1, matrixCheckRequest.challengeResponse).ConfigureAwait (true);

                                    // The matrix check response goes into its own variable, the
                                    // same way as in the SMS branch.
                                    XHttpWebResponse challengeResponse = await _specificPlatform.HttpWebRequest.Post (httpRequest1).ConfigureAwait (true);

                                    if (challengeResponse.StatusCode == HttpStatusCode.OK)
                                    {
                                        LoginResponse responseObject = JsonConvert.DeserializeObject<LoginResponse>(challengeResponse.XmlData);
                                        authenticatedResult.ExecutionResult.BankResponse = new BankResponse
                                            {Message = challengeResponse.XmlData, Code = challengeResponse.StatusCode.ToString ()};
                                        // Success again needs both a 200 and no errors list.
                                        if (responseObject.errors == null)
                                        {
                                            authenticatedResult.ExecutionResult.Status = ExeStatus.IspContinue;
                                            authenticatedResult.ExecutionResult.Result = new Contracts.BankProtocols.Result
                                            {
                                                ResultCode = (int) challengeResponse.StatusCode,
                                                ResultDescription = "Login OK"
                                            };

                                            // The first cookie of the matrix-check response
                                            // becomes the session cookie before the XSRF request.
                                            _avaloqManager.LoginCookie = GetFirstCookie (challengeResponse.Cookies);
                                            if (!await GetXsrfCookieAsync().ConfigureAwait (true))
                                            {
                                                // As in the SMS branch, a failed XSRF step keeps
                                                // BankResponse and sets IspFatalError in place.
                                                authenticatedResult.ExecutionResult.Status = ExeStatus.IspFatalError;
                                                authenticatedResult.ExecutionResult.Result =
                                                    new Contracts.BankProtocols.Result {ResultCode = -99, ResultDescription = "XSRF Cookie for communication cannot be found!"};
                                            }
                                        }
                                        else
                                        {
                                            authenticatedResult.ExecutionResult = await processGeneralError (GetFormatedErrors (responseObject.errors)).ConfigureAwait (true);
                                        }
                                    }
                                    else if (challengeResponse.StatusCode == HttpStatusCode.BadRequest)
                                    {
                                        // A 400 from the matrix check is reported as a wrong code.
                                        authenticatedResult.ExecutionResult = await processGeneralError (StringResource.WrongCode,
                                            !string.IsNullOrEmpty (challengeResponse.XmlData) ? challengeResponse.XmlData : string.Empty).ConfigureAwait (true);
                                    }
                                    else
                                    {
                                        // Any other status is reported as a communication error
                                        // with the raw body.
                                        authenticatedResult.ExecutionResult =
                                            await processNetworkCommError ("Error when posting matrix check", challengeResponse.XmlData, (int) challengeResponse.StatusCode, -1).ConfigureAwait (true);
                                    }
                                }
                                else
                                {
                                    authenticatedResult.ExecutionResult = await processGeneralError ("Challenge was empty or null").ConfigureAwait (true);
                                }
                            }
                            else
                            {
                                authenticatedResult.ExecutionResult = await processCanceledByUser().ConfigureAwait (true);
                            }
                        }
                        else
                        {
                            // Reached for a null response or an empty challenge list, as the
                            // null-conditional check above allows.
                            authenticatedResult.ExecutionResult = await processGeneralError ("Matrix response was null").ConfigureAwait (true);
                        }
                    }
                    else
                    {
                        // Any nextAuthStep that is not handled above ends the login here,
                        // including a blank one.
                        authenticatedResult.ExecutionResult = await processGeneralError (string.Format ("Not supported authentication type \"{0}\"", resultJObject.data.attributes.nextAuthStep)).ConfigureAwait (true);
                    }
                }
                else
                {
                    // For the username/password step, 403 is shown as a blocked contract and 400
                    // as a wrong user or password.
                    if (httpResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        // The body is passed on with the blocked-contract text, with an empty
                        // string when there is no body.
                        authenticatedResult.ExecutionResult = await processGeneralError (StringResource.BlockedContract,
                            !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty).ConfigureAwait (true);

                    }
                    else if (httpResponse.StatusCode == HttpStatusCode.BadRequest)
                    {
                        authenticatedResult.ExecutionResult = await processGeneralError (StringResource.InvalidUserOrPassword,
                            !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty).ConfigureAwait (true);
                    }
                    else
                    {
                        // This message always names step 1, whatever the counter holds at that
                        // point.
                        authenticatedResult.ExecutionResult = await processNetworkCommError ("Login step 1 (check username/password) failed!",
                            !string.IsNullOrEmpty (httpResponse.XmlData) ? httpResponse.XmlData : string.Empty, (int) httpResponse.StatusCode, -99).ConfigureAwait (true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes, including null members in a deserialized response,
                // becomes a general error result. It is not rethrown.
                authenticatedResult.ExecutionResult = await processGeneralError ("Generic exception caught while trying to authenticate!", ex).ConfigureAwait (true);
                // The exception is also logged at fatal level after being turned into the result.
                await logManager.FatalExceptionTask(logType, ex, "Generic exception caught while trying to authenticate!").ConfigureAwait (true);

            }

            // The single return for every path that does not return early.
            return authenticatedResult;
        }

        /// <summary>
        /// Fetches the XSRF cookie for later requests. It returns true when the step is turned off
        /// or the cookie arrives. It returns false when no cookie arrives or a WebException occurs.
        /// Any other exception propagates to the caller, and in ExecuteLogin that is the outer
        /// catch.
        /// </summary>
        protected async Task<bool> GetXsrfCookieAsync()
        {
            // When secured login is on, the CSRFT759-S cookie from GetCsrfT759sCookieAsync serves
            // as the XSRF cookie, so no request is sent here. When the XSRF endpoint constant is
            // blank, any stored XSRF cookie is cleared instead.
            if(_avaloqManager.UseSecuredRestLogin || string.IsNullOrWhiteSpace(AvaloqConstants.XSRF_COOKIE))
            {
                // Logs whether secured login is on, which tells apart the two reasons for skipping
                // the request.
                await logManager.DebugTask(logType, "Get XSRF cookie is disabled! (Use Secured Rest-Login: " + (_avaloqManager.UseSecuredRestLogin ? "true" : "false") + ")").ConfigureAwait(true);
                if (!_avaloqManager.UseSecuredRestLogin)
                {
                    // Only the non-secured case clears the cookie. In secured mode the CSRFT759-S
                    // cookie stays in place as XsrfCookie.
                    _avaloqManager.XsrfCookie = null;
                }
                return true;
            }

            // Requested with GET on the XSRF endpoint, using the shared params so any X-CSRFT759
            // header goes along.
            string url = _avaloqManager.BaseUrl + AvaloqConstants.XSRF_COOKIE;

            await logManager.DebugTask(logType, string.Format("Entered AirlockRest.GetXsrfCookieAsync, URL: \"{0}\"", url)).ConfigureAwait(true);

            XHttpWebRequestPar httpRequest = AvaloqJob.CreateHttpRequest(HttpMethod.GET, url, avaloqParams: _avaloqParams);

            // The login cookie must already be set, because this call sends it to prove the
            // session. Callers assign LoginCookie just before calling this method.
            httpRequest.Cookies.Add(_avaloqManager.LoginCookie);

            try
            {
                // Only a WebException is caught below. The status code is not checked, and success
                // depends only on whether a cookie comes back.
                XHttpWebResponse response = await _specificPlatform.HttpWebRequest.Get(httpRequest).ConfigureAwait(true);
                // Takes the first cookie of the response, whatever its name, the same way as the
                // login cookie.
                _avaloqManager.XsrfCookie = GetFirstCookie(response.Cookies);
                if (_avaloqManager.XsrfCookie == null)
                {
                    await logManager.DebugTask(logType, "XSRF cookie not exists!").ConfigureAwait(true);
                    return false;
                }
                else
                {
                    await logManager.DebugTask(logType, "XSRF cookie value " + _avaloqManager.XsrfCookie.Value).ConfigureAwait(true);
                }
            }
            catch (WebException webExc)
            {
                // A WebException becomes a false return, after a fatal log entry.
                await logManager.FatalExceptionTask(logType, webExc, "Error in AvaloqProtocol.GetXsrfCookieAsync").ConfigureAwait(true);
                return false;
            }

            await logManager.DebugTask(logType, "Leaving AvaloqProtocol.getXsrfCookieAsync").ConfigureAwait(true);

            return true;
        }

        /// <summary>
        /// Fetches the CSRFT759-S cookie in secured mode and copies it into the request header. It
        /// returns true when secured login is off, when a 400 turns it off, or when the cookie is
        /// found. It returns false when the cookie is missing or a WebException occurs.
        /// </summary>
        protected async Task<bool> GetCsrfT759sCookieAsync()
        {
            if (!_avaloqManager.UseSecuredRestLogin)
            {
                await logManager.DebugTask(logType, "Secured Rest Login is NOT used. No request for the CSRFT759-S cookie is called.").ConfigureAwait(true);
                return true;
            }

            // The cookie endpoint comes from a constant appended to BaseUrl.
            string url = _avaloqManager.BaseUrl + AvaloqConstants.CSRFT759S_COOKIE;
            // Bank id "769" asks for the cookie with POST. All other banks use GET.
            HttpMethod verb = _avaloqContract.Contract.BankId.Equals("769") ? HttpMethod.POST : HttpMethod.GET;

            await logManager.DebugTask(logType, string.Format("Entered AirlockREST.GetCsrfT759sCookieAsync, URL: '{0}' (Verb: '{1}')", url, verb)).ConfigureAwait(true);

            // Built from the shared params before the header exists, so this request goes out
            // without X-CSRFT759.
            XHttpWebRequestPar httpRequest = AvaloqJob.CreateHttpRequest(verb, url, avaloqParams: _avaloqParams);

            try
            {
                // The verb chosen above decides whether Get or Post is called. The request object
                // is the same in both cases.
                XHttpWebResponse httpResponse = verb == HttpMethod.GET 
                    ? await _specificPlatform.HttpWebRequest.Get(httpRequest).ConfigureAwait(true) 
                    : await _specificPlatform.HttpWebRequest.Post(httpRequest).ConfigureAwait(true);

                if (httpResponse.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 from this endpoint switches secured login off on the shared manager,
                    // so GetXsrfCookieAsync and later logins see it as disabled. The method still
                    // reports success.
                    _avaloqManager.UseSecuredRestLogin = false;
                    await logManager.DebugTask(logType, "Maintenance request returns http status 400: Secured Rest Login is NOT used. The CSRFT759-S cookie is not used.").ConfigureAwait(true);
                    return true;
                }

                // Here the cookie is looked up by name, unlike the login and XSRF cookies, which
                // take the first cookie of the response.
                Cookie csrft759sCookie = GetFirstCookie(httpResponse.Cookies, "CSRFT759-S");
                if (csrft759sCookie == null)
                {
                    // The status is logged as both number and name, because a missing cookie can
                    // come with any status other than 400.
                    await logManager.DebugTask(logType, string.Format("Error: No CSRFT759-S cookie found! http state: {0} ({1})", (int)httpResponse.StatusCode, httpResponse.StatusCode)).ConfigureAwait(true);
                    return false;
                }
                // The header value is added to the shared _avaloqParams, so every request built
                // afterwards carries it. A second call on the same instance adds the same header
                // name again.
                _avaloqParams.Headers.Add("X-CSRFT759", csrft759sCookie.Value);
                // In secured mode the protection cookie is stored as XsrfCookie.
                // GetXsrfCookieAsync leaves that value alone when UseSecuredRestLogin is true.
                _avaloqManager.XsrfCookie = csrft759sCookie;
                await logManager.DebugTask(logType, "CSRFT759-S  cookie value: '" + csrft759sCookie.Value + "'").ConfigureAwait(true);
            }
            catch (WebException webExc)
            {
                // Only a WebException is caught. Other exceptions propagate to ExecuteLogin's
                // outer catch.
                await logManager.FatalExceptionTask(logType, webExc, "Error in AirlockREST.GetCsrfT759sCookieAsync").ConfigureAwait(true);
                return false;
            }
            await logManager.DebugTask(logType, "Leaving AirlockREST.GetCsrfT759sCookieAsync").ConfigureAwait(true);

            return true;
        }

        /// <summary>
        /// Returns the named cookie when a name is given, otherwise the first cookie. Returns null
        /// for a null or empty collection, or when the lookup throws.
        /// </summary>
        private static Cookie GetFirstCookie (CookieCollection cookies, string byName = null)
        {
            if (cookies == null || cookies.Count == 0)
            {
                return null;
            }

            if (!String.IsNullOrEmpty(byName))
            {
                try
                {
                    // The CookieCollection string indexer returns null when no cookie has that
                    // name, and the caller checks for null.
                    var cookie = cookies[byName];
                    return cookie;
                }
                catch(Exception)
                {
                    return null;
                }
            }

            // Without a name, the first cookie in collection order is returned.
            return cookies[0];
        }

        /// <summary>
        /// Returns the language code given to the constructor.
        /// </summary>
        public string GetLanguageCode()
        {
            return _languageCode;
        }

        public async Task<short> SelectUserChoiceTask(string[] inputStrings, Guid batchLogId, string propertyName, string label)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null on any non-200 status or on an exception, and ExecuteLogin reports that as
        /// "Cronto response was null".
        /// </summary>
        protected async Task<CrontoChallengeResponse> GetCrontoChallengeResponse(AvaloqParams params_)
        {
            // Stays null unless a 200 body parses, which is what the caller tests for.
            CrontoChallengeResponse crontoChallengeResponse = null;

            string url = _avaloqManager.BaseUrl + AvaloqConstants.CRONTO_CHALLENGE;

            // Shares the loginStep counter with ExecuteLogin, so these log lines continue its
            // numbering.
            await logManager.DebugTask(logType, "Login step {0} request (cronto challenge), url: '{1}'", ++loginStep, url).ConfigureAwait(true);
            try
            {
                // Uses the params passed in. ExecuteLogin passes the shared _avaloqParams, so the
                // challenge request carries the same header as every other step.
                XHttpWebRequestPar httpRequest = AvaloqJob.CreateHttpRequest(HttpMethod.POST, url, payload: string.Empty, avaloqParams: params_);

                XHttpWebResponse response = await _specificPlatform.HttpWebRequest.Post(httpRequest).ConfigureAwait(true);
                // The full challenge body, including the image data, is written to the debug log.
                await logManager.DebugTask(logType, "Login step {0} response (cronto challenge), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, response.StatusCode.ToString(), response.XmlData).ConfigureAwait(true);
                // Any status other than 200 leaves the result null without an exception.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The untyped parse fails on malformed JSON before the typed parse runs.
                    // Either failure is caught below, and the method then returns null.
                    JsonConvert.DeserializeObject(response.XmlData);
                    crontoChallengeResponse = JsonConvert.DeserializeObject<CrontoChallengeResponse>(response.XmlData);
                }
            }
            catch (Exception exc)
            {
                // Every exception, not only WebException, is logged here and swallowed, so the
                // caller sees only the null.
                await logManager.FatalExceptionTask(logType, exc, string.Format("Login step {0} (cronto challenge) failed!", ++loginStep)).ConfigureAwait(true);
            }

            return crontoChallengeResponse;
        }

        /// <summary>
        /// Returns null on any non-200 status or on an exception.
        /// </summary>
        protected async Task<MatrixChallengeResponse> GetMatrixChallengeResponse(AvaloqParams params_)
        {
            // Stays null unless a 200 body parses, and the caller then reports the matrix response
            // as null.
            MatrixChallengeResponse matrixChallengeResponse = null;

            string url = _avaloqManager.BaseUrl + AvaloqConstants.MATRIX_CHALLENGE;
            // Shares the loginStep counter with ExecuteLogin. The step number is formatted into
            // the string before logging.
            await logManager.DebugTask(logType, string.Format("Login step {0} request (matrix challenge), url: \"{1}\"", ++loginStep, url));
            try
            {
                XHttpWebRequestPar httpRequest = AvaloqJob.CreateHttpRequest(HttpMethod.POST, url, payload: string.Empty, avaloqParams: params_);

                // Posted with an empty body, the same way as the cronto challenge request.
                XHttpWebResponse response = await _specificPlatform.HttpWebRequest.Post(httpRequest).ConfigureAwait(true);
                await logManager.DebugTask(logType, string.Format("Login step {0} response (matrix challenge), StatusCode: \"{1}\", Message: \"{2}\"", ++loginStep, response.StatusCode.ToString(), response.XmlData));
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // As in GetCrontoChallengeResponse, the untyped parse runs first and any
                    // failure falls to the catch below, which leaves the result null.
                    JsonConvert.DeserializeObject(response.XmlData);
                    matrixChallengeResponse = JsonConvert.DeserializeObject<MatrixChallengeResponse>(response.XmlData);
                }
            }
            catch (Exception exc)
            {
                // Every exception is logged and swallowed, so the caller only sees the null.
                await logManager.FatalExceptionTask(logType, exc, string.Format("Login step {0} (matrix challenge) failed!", ++loginStep));
            }

            return matrixChallengeResponse;
        }

        /// <summary>
        /// The first error is formatted without a line break. Each further error is appended with
        /// AppendLine, so a line break follows it. Example: two errors give "Error: a, Code: 1,
        /// Status: 400Error: b, Code: 2, Status: 400" plus a trailing newline.
        /// </summary>
        protected string GetFormatedErrors(List<Error> errors)
        {
            // An empty list gives an empty string, so the caller's error message is then blank.
            if(errors.Count == 0) { return string.Empty; }
            // The first entry is formatted without a line break. Its status goes through ToString.
            var error = new StringBuilder(string.Format("Error: {0}, Code: {1}, Status: {2}", errors[0].id, errors[0].code, errors[0].status.ToString()));
            if (errors.Count > 1)
            {
                // Starts at index 1 because entry 0 is already in the builder.
                for(int i = 1; i < errors.Count; i++)
                {
                    error.AppendLine(string.Format("Error: {0}, Code: {1}, Status: {2}", errors[i].id, errors[i].code, errors[i].status.ToString()));
                }
            }
            return error.ToString();
        }

        public void Logout()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Deletes the server session. It needs LoginCookie from a successful login, because that
        /// cookie is the only session proof added to the request.
        /// </summary>
        public async Task LogoutAsync()
        {
            string url = _avaloqManager.BaseUrl + AvaloqConstants.LOGOUT_URL;
            // The 4000 passed here is forwarded to CreateHttpRequest. The request needs
            // LoginCookie, which is set by a successful login.
            XHttpWebRequestPar request = AvaloqJob.CreateHttpRequest(HttpMethod.DELETE, url, 4000, payload: string.Empty, avaloqParams: _avaloqParams);
            // Adds the session cookie that a successful ExecuteLogin stored on the manager.
            request.Cookies.Add(_avaloqManager.LoginCookie);
            
            // Logs the request URL and proxy URL before the DELETE is sent.
            await logManager.InfoTask(logType, "Log out: DELETE session Url = \"{0}\" ProxyUrl = \"{1}\"", request.Url, request.ProxyUrl);

            // No try block here, so any exception from the DELETE propagates to the caller.
            XHttpWebResponse response = await _specificPlatform.HttpWebRequest.Delete(request);

            // The status is logged but not checked, so a failed logout still completes without an
            // error.
            await logManager.InfoTask(logType, "Logged out from the session: StatusCode = \"{0}\" Response = \"{1}\"", response.StatusCode, response.XmlData);
        }

        /// <summary>
        /// Proxy settings are copied only when the platform proxy is initialized. Otherwise the
        /// params carry no proxy.
        /// </summary>
        private AvaloqParams InitializeAvaloqParams()
        {
            // Starts with empty params. GetCsrfT759sCookieAsync may add a header to them later.
            var result = new AvaloqParams();
            // Proxy settings are read from the same platform object that sends the requests.
            ProxySettings proxySettings = new ProxySettings(_specificPlatform);
            if (proxySettings.IsInitialized)
            {
                // The full proxy address, user and password are copied together, so the params
                // carry either all three values or none.
                result.HttpProxy = proxySettings.GetFullProxyIp();
                result.HttpProxyUser = proxySettings.ProxyUser;
                result.HttpProxyPassword = proxySettings.ProxyPassword;
            }

            // The caller keeps this instance for the object's lifetime, and every request is built
            // from it.
            return result;
        }
    }
}
