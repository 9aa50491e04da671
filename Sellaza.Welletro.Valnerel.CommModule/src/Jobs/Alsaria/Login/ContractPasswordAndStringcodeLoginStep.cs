/*
 * Logs a user into ALSARIA with contract number, password and a one-time string code, retrying up
 * to three times. Execute asks the dialog for credentials, then
 * LoginWithContractPasswordAndStringcodeTask posts a Latin-1 form through the platform HTTP helper
 * (Post2Bank) and maps the returned STATUS, message and SID tags into a BaseLoginResult
 * (GetResponse). A failed result is fed back into the next prompt so the user sees the bank's
 * reply. A cancel ends the loop with IspTerminate.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.Login
{
    public class ContractPasswordAndStringcodeLoginStep : IStep
    {
        /// <summary>
        /// Sent unchanged as the CLIENTVERSION form field of every logon request.
        /// </summary>
        private const string ClientVersion = "VALNEREL (Ver: 4,0,0,0)";

        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly AlsariaContractDTO _alsariaContractDto;
        private readonly string _languageCode;
        private readonly string _application;
        private readonly string _version;
        private readonly AlsariaParams _alsariaParams;
        private readonly IHelperManager _specificPlatform;

        public ContractPasswordAndStringcodeLoginStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger,
            LogType logType, AlsariaContractDTO alsariaContractDto, string languageCode, string application, string version,
            AlsariaParams alsariaParams, 
            IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _alsariaContractDto = alsariaContractDto;
            _languageCode = languageCode;
            _application = application;
            _version = version;
            _alsariaParams = alsariaParams;
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// Returns the first result with ResultCode 0. After three failed rounds it returns the
        /// last failed result, and on cancel it returns the current result marked IspTerminate.
        /// </summary>
        public async Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto,
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword, BaseLoginResult lastLoginMessage)
        {
            // This starting result is returned only if the user cancels in the first round. After
            // a failure it is replaced by that failed result, which then receives the IspTerminate
            // status on a later cancel.
            var result = new BaseLoginResult() { Result = new Result() { ResultCode = 0 } };
            var loginAttemptNo = 0;
            // Counts failed attempts: after failures at counts 0, 1 and 2, the counter reaches 3
            // and the loop exits.
            while (loginAttemptNo < 3)
            {
                //call the GUI to get the user ID and password
                var userPass = await GetUsernamePasswordAndStretchlistCode(logGuid, contractDetailDto, batchLogDto, loginAttemptNo, password, lastLoginMessage?.Result.ResultDescription, result);
                if (userPass == null || userPass.IsCanceled)
                {
                    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session canceled by the user.\"", logGuid);
                    result.Status = ExeStatus.IspTerminate;
                    return result;
                }

                var loginResult = await LoginWithContractPasswordAndStringcodeTask(userPass, logGuid,
                    contractDetailDto, batchLogItem);

                if (loginResult.Result.ResultCode == 0)
                {
                    return loginResult;
                }
                else
                {
                    // Keeping the failed result means it is returned if the attempts run out, and
                    // its description is shown in the next prompt through lastLoginMessage.
                    result = loginResult;
                    loginAttemptNo++;
                    lastLoginMessage = loginResult;
                }
            }
            return result;
        }

        /// <summary>
        /// Any exception from posting or parsing is turned into ResultCode -1 with IspError. It is
        /// logged after the try/catch and not rethrown, so callers only see a failure result.
        /// </summary>
        private async Task<BaseLoginResult> LoginWithContractPasswordAndStringcodeTask(
            UserCredentialResponse userCredential, string logGuid, ContractDetailDTO contractDetailDto, BatchLogItemDTO batchLogItem)
        {
            ExceptionDispatchInfo capturedException = null;
            var res = new BaseLoginResult();
            try
            {
                var xmlRes = await Post2Bank(logGuid, contractDetailDto.Number,
                    userCredential == null ? null : userCredential.Password,
                    userCredential == null ? null : userCredential.Code,
                    batchLogItem);
                res = GetResponse(xmlRes);
                // Overrides the IspError default that GetResponse sets, so only code 0 yields
                // Success.
                res.Status = res.Result.ResultCode == 0 ? ExeStatus.Success : ExeStatus.IspError;
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
                res.Result = new Result()
                {
                    ResultCode = -1,
                    ResultDescription = $"LogGuid = \"{logGuid}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: Message = \"{e.Message}\""
                };
                res.Status = ExeStatus.IspError;
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: ",
                    logGuid);
            }
            return res;
        }

        /// <summary>
        /// Reads the five-character STATUS tag and uses its last four characters as the result
        /// code. For example, a STATUS of 'A0042' gives 42 with ERR_MSG as the description, and
        /// 'A0000' gives 0 with INFO_MSG and the SID as session id. A missing, blank, wrong-length
        /// or non-numeric STATUS gives code 9.
        /// </summary>
        private BaseLoginResult GetResponse(string xmlRes)
        {
            var response = new BaseLoginResult()
            {
                Result = new Result() { ResultCode = 0 },
                Status = ExeStatus.IspError
            };

            var status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>");
            if (string.IsNullOrWhiteSpace(status))
            {
                response.Result.ResultCode = 9;
                response.Result.ResultDescription = "Unexpected page received. (ALSARIA::Login_Streichliste)";
                return response;
            }
            else
            {
                // The first character is skipped, so only a length of exactly 5 leaves four
                // characters to parse.
                if (status.Length != 5)
                {
                    response.Result.ResultDescription = $"Unknown STATUS: '{status}'";
                    response.Result.ResultCode = 9;
                    return response;
                }
                else
                {
                    if (!int.TryParse(status.Substring(1), out var resCode))
                    {
                        response.Result.ResultDescription = $"Unknown STATUS: '{status}'";
                        response.Result.ResultCode = 9;
                        return response;
                    }
                    else
                    {
                        var errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>");
                        var infoMsg = StringUtil.ExtractSubString(xmlRes, "<INFO_MSG>", "</INFO_MSG>");
                        var sid = StringUtil.ExtractSubString(xmlRes, "<SID>", "</SID>");
                        response.Result.ResultCode = resCode;
                        // Only a zero code carries the session id; a failure leaves SessionId
                        // unset.
                        if (resCode == 0)
                        {
                            response.Result.ResultDescription = infoMsg;
                            response.SessionId = sid;
                        }
                        else
                        {
                            response.Result.ResultDescription = errMsg;
                        }
                    }
                }
            }
            return response;
        }
        /// <summary>
        /// Builds the LOGON form body, logs a copy with the password masked, posts it, and returns
        /// the response XmlData. A null response or null XmlData becomes an empty string, so
        /// GetResponse never receives null from here.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid, string number, string password, string code, BatchLogItemDTO batchLogItem)
        {
            // Latin-1 is used for the percent-encoding below and for both the request and the
            // response body.
            var responseEncoding = Encoding.GetEncoding("ISO-8859-1");

            // Left null, so no timeout is set by this request.
            int? timeout = null;
            var contentType = "application/x-www-form-urlencoded";
            var accept = "*/*";
            var composedUrl = $"https://{_alsariaParams.BaseUrl}{_alsariaParams.Url}";

            // Placeholders in order: language, bank name, contract number, password, string code,
            // client version.
            var httpBodyTemplate = "FUNCTION=LOGON&LANGUAGE={0}&BANK={1}&VERTRAG={2}&PASSWORT={3}&SECURID={4}&CLIENTVERSION={5}";
            // The contract number and password are percent-encoded in Latin-1 before they go into
            // the form body.
            string httpBody = string.Format(httpBodyTemplate, _languageCode, _alsariaParams.BankName, TextUtil.FullEncode(responseEncoding.WebName, number ?? string.Empty), TextUtil.FullEncode(responseEncoding.WebName, password ?? string.Empty), code, ClientVersion);
            // The log copy has the unencoded number, "xxx" in place of the password, and the
            // string code as-is.
            string httpBodyForLog = string.Format(httpBodyTemplate, _languageCode, _alsariaParams.BankName, number, "xxx", code, ClientVersion);

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                logGuid,
                _alsariaParams.HttpProxy,
                _alsariaParams.HttpProxyUser,
                _alsariaParams.UserAgent ?? string.Empty,
                httpBodyForLog);

            ICredentials proxyCredentials = null;
            // Proxy credentials are built only when a proxy user is configured; otherwise the
            // proxy, if any, is used without credentials.
            if (!String.IsNullOrEmpty(_alsariaParams.HttpProxyUser))
            {
                proxyCredentials = new System.Net.NetworkCredential(_alsariaParams.HttpProxyUser, _alsariaParams.HttpProxyPassword);
            }

            var requestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = composedUrl,
                // Http Proxy
                ProxyUrl = _alsariaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                // Http Request
                Timeout = timeout,
                UserAgent = _alsariaParams.UserAgent,
                ContentType = contentType,
                RequestEncoding = responseEncoding,
                ResponseEncoding = responseEncoding,
                Message = httpBody,
                Accept = accept
            };

            var xResponse = await _specificPlatform.HttpWebRequest.Post(requestPar);

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"",
                logGuid,
                xResponse?.XmlData ?? string.Empty);

            return xResponse?.XmlData ?? string.Empty;
        }

        /// <summary>
        /// Picks a German prompt for the credentials dialog from which input is blank and from the
        /// attempt number, then returns whatever DialogManager gives back. Execute treats a null
        /// reply or a canceled reply as a cancel.
        /// </summary>
        private async Task<UserCredentialResponse> GetUsernamePasswordAndStretchlistCode(
            string logGuid, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, int loginAttemptNo, string password, string lastLoginErrorMessage, BaseLoginResult result)
        {
            var message = string.Empty;
            // 0 means both values are present, 1 means a blank password, and 2 means a blank
            // contract number. The number check runs second, so 2 wins when both are blank.
            int passwordOrNumberEmpty = 0;
            if (string.IsNullOrWhiteSpace(password))
            {
                passwordOrNumberEmpty = 1;
            }
            if (string.IsNullOrWhiteSpace(contractDetailDto.Number))
            {
                passwordOrNumberEmpty = 2;
            }
            // With flag 0 no case matches and the message stays empty. On a retry the attempt
            // number counts from 1, e.g. loginAttemptNo 1 gives "Der 1. Login-Versuch…".
            switch (passwordOrNumberEmpty)
            {
                case 1:
                    if (loginAttemptNo > 0)
                    {
                        message = $"Der {loginAttemptNo}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{lastLoginErrorMessage}'. ";
                    }
                    else
                    {
                        message = $"Bitte geben sie den nächsten Code der Streichliste ein.";
                    }
                    break;
                case 2:
                    if (loginAttemptNo > 0)
                    {
                        message = $"Der {loginAttemptNo}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{lastLoginErrorMessage}'. ";
                    }
                    else
                    {
                        message = $"Bitte geben sie die fehlenden Vertragsdaten und den nächsten Code der Streichliste ein. Die Vertragsdaten werden nicht gespeichert.";
                    }
                    break;
            }

            return await _dialogManager.GetUserAccountPasswordAndStringlistCodeTask(_logType, loginAttemptNo, password, message, contractDetailDto, batchLogDto);
        }
    }
}
