/*
 * Runs the user ID and password step of a CyberIbis login. Execute asks the user for credentials
 * through DialogManager only when none are cached. It then sends the contract number and password
 * as a GET request to the bank and parses a status comment in the returned page into a
 * CyberIbisLoginResult carrying the OTP position and list id. The cached credential and the
 * attempt counter live on the instance across Execute calls. A bank status of 1 clears the
 * credential, so the next call prompts again.
 */
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;


namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.Login
{
    public class UsernameAndPasswordLoginStep : IStep
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly CyberIbisContractDTO _cyberIbisContractDto;
        private readonly string _languageCode;
        private readonly string _applicatiom;
        private readonly string _version;
        private readonly CyberIbisParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;
        private UserCredentialResponse _userCredential;
        /// <summary>
        /// Counts Execute calls on this instance and feeds the retry text of the prompt.
        /// </summary>
        private int _loginAttemptNo;

        public UsernameAndPasswordLoginStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
            CyberIbisContractDTO cyberIbisContractDto, string languageCode, string applicatiom, string version,
            CyberIbisParams sellazaParams, IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _cyberIbisContractDto = cyberIbisContractDto;
            _languageCode = languageCode;
            _applicatiom = applicatiom;
            _version = version;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
            // Starts at -1 so the first Execute raises it to 0, which GetUsernameAndPassword
            // treats as the first attempt.
            _loginAttemptNo = -1;
        }

        public async Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto,
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword,
            BaseLoginResult lastLoginResult)
        {
            _loginAttemptNo++;
            var result = new BaseLoginResult();

            if (_userCredential == null)
            {
                // On a retry, the previous step's bank description is passed along so the prompt
                // can show why the last attempt failed.
                var getUserCredential = await GetUsernameAndPassword(logGuid, contractDetailDto, batchLogDto, _loginAttemptNo,
                    lastLoginResult != null ? lastLoginResult.Result.ResultDescription : null, result);

                // The credential is cached and reused on later calls until a status 1 response
                // clears it.
                _userCredential = getUserCredential;
            }

            // A null or cancelled dialog gives IspTerminate, which is not Success, so LoginTask's
            // loop ends there.
            if (_userCredential == null || _userCredential.IsCanceled)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"", logGuid);
                result.Status = ExeStatus.IspTerminate;
                return result;
            }
            return await LoginWithContractAndPasswordTask(_userCredential, logGuid, contractDetailDto, batchLogItem);
        }

        private async Task<BaseLoginResult> LoginWithContractAndPasswordTask(UserCredentialResponse userCredential, string logGuid, ContractDetailDTO contractDetailDto, BatchLogItemDTO batchLogItem)
        {
            // An exception is captured here and logged after the catch block. It is not rethrown,
            // so callers only see result code -1, and Status is left unset on that path.
            ExceptionDispatchInfo capturedException = null;
            var res = new BaseLoginResult();

            try
            { 
                var xmlRes = await Post2BankContractAndPwd(logGuid, contractDetailDto.Number, userCredential.Password, batchLogItem, userCredential.UserId);
                res = GetContractAndPasswordResponse(xmlRes);

                // Status codes 0, 4711 and 1 all count as Success, so LoginTask asks the factory
                // for another step. Codes 2, 3, 9, 99 and any other code give Failed and end the
                // loop.
                res.Status = res.Result.ResultCode == 0 || res.Result.ResultCode == 4711 || res.Result.ResultCode == 1
                    ? ExeStatus.Success
                    : ExeStatus.Failed;
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
                res.Result = new Result{ResultCode = -1, 
                    ResultDescription = $"LogGuid = \"{logGuid}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: Message = \"{e.Message}\""};
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: ", logGuid);
            }
            return res;
        }

        private BaseLoginResult GetContractAndPasswordResponse(string xmlRes)
        {
            // The result starts at code 0, and each check below either overwrites the code and
            // returns early or leaves it for the next field.
            var res = new CyberIbisLoginResult{Result = new Result{ResultCode = 0}};
            
            // STATUS
            int getBaseIdx = xmlRes.IndexOf("<!-- COMFORTLINK STATUS=");
            // A page without the status marker, including the empty string returned when the
            // response is null, yields code 9.
            if (getBaseIdx < 0)
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Error: Unexpected page received.";
                return res;
            }

            var getStatus = StringUtil.ExtractSubString(xmlRes, "STATUS=", " ", getBaseIdx);
            // A missing STATUS value and a non-numeric one both give code 99, unlike the missing
            // marker case, which gives 9.
            if (string.IsNullOrEmpty(getStatus))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = "Error: Cannot find tag 'STATUS'.";
                return res;
            }

            int status;
            if (!int.TryParse(getStatus, out status))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = "Unexpected page received! 'STATUS' Not an integer.";
                return res;
            }
            // The bank's own status becomes the result code. For example, STATUS 2 becomes code 2,
            // and the caller maps that to Failed.
            res.Result.ResultCode = status;

            switch (status)
            {
                case 1:
                    res.Result.ResultDescription = "Error: Fehlerhafte Autorisierung.";
                    // Clearing the cached credential makes the next Execute on this instance
                    // prompt again, showing the attempt number and this description.
                    _userCredential = null;
                    break;
                case 2:
                    res.Result.ResultDescription = "Error: Vertrag gesperrt.";
                    break;
                case 3:
                    res.Result.ResultDescription = "Error: Allgemeiner fataler Fehler.";
                    break;
                case 0:
                    break;
                default:
                    res.Result.ResultDescription = $"Error: Fehler Nr. {status}. (Fehlertext unbekannt)";
                    break;

            }
            // Any nonzero status returns before the OTP fields are read, so OtpPosition and ListId
            // stay unset.
            if (status != 0)
            {
                return res;
            }

            // OTPPOSITION
            string parameterVal = StringUtil.ExtractSubString(xmlRes, "OTPPOSITION=", " ", getBaseIdx);
            // A missing OTPPOSITION gives 4711, which the caller still counts as Success, while a
            // non-integer value gives 9, which counts as Failed.
            if (string.IsNullOrEmpty(parameterVal))
            {
                res.Result.ResultCode = 4711;
                res.Result.ResultDescription = "Error: Cannot find tag 'OTPPOSITION'.";
                return res;
            }

            int otpPosition;
            if (!int.TryParse(parameterVal, out otpPosition))
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Unexpected page received! 'OTPPOSITION' Not an integer.";
                return res;
            }
            res.OtpPosition = otpPosition;

            // OTPLISTID
            string otpListIdVal = StringUtil.ExtractSubString(xmlRes, "OTPLISTID=", " ", getBaseIdx);
            // The same rule applies to OTPLISTID. When it fails, OtpPosition has already been
            // stored on the result.
            if (string.IsNullOrEmpty(otpListIdVal))
            {
                res.Result.ResultCode = 4711;
                res.Result.ResultDescription = "Error: Cannot find tag 'OTPLISTID'.";
                return res;
            }

            int otpListId;
            if (!int.TryParse(otpListIdVal, out otpListId))
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Unexpected page received! 'OTPLISTID' Not an integer.";
                return res;
            }
            res.ListId = otpListId;

            return res;
        }

        /// <summary>
        /// validate contract no, password with bank server
        /// </summary>
        /// <returns>xml content response</returns>
        private async Task<string> Post2BankContractAndPwd(string logGuid, string number, string password, BatchLogItemDTO batchLogItem, string userId)
        {
            string getPassword = null;
            // Only the password is escaped. A null password interpolates as an empty value in the
            // query.
            if (password != null) getPassword = Uri.EscapeDataString(password);
            var url = $"https://{_sellazaParams.Url}login.firststep.jspa";
            var loginString =
                $"{url}?lang={_languageCode}&bank={_sellazaParams.CyberIbisId}&contractId={number}&password={getPassword}";

            // This copy of the URL has the password replaced by xxx and is the only form that gets
            // logged.
            string redactPassword = $"{url}?lang={_languageCode}&bank={_sellazaParams.CyberIbisId}&contractId={number}&password={"xxx"}";

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                logGuid, _sellazaParams.HttpProxy, _sellazaParams.HttpProxyUser, _sellazaParams.UserAgent??String.Empty, redactPassword);

            ICredentials proxyCredentials = null;
            // Proxy credentials are attached only when a proxy user name is set. Otherwise the
            // proxy, if any, is used without them.
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                proxyCredentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            int? timeout = null;
            string contentType = String.Empty;
            string message = String.Empty;
            var iso8859 = Encoding.GetEncoding("ISO-8859-1");
            // Although the platform call is named Post, the request uses Method Get with an empty
            // body and content type. A null timeout leaves the platform's default in force.
            // ISO-8859-1 is used both ways.
            var getPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = loginString,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                Timeout = timeout,
                UserAgent = _sellazaParams.UserAgent,
                ContentType = contentType,
                Message = message,
                RequestEncoding = iso8859,
                ResponseEncoding = iso8859
            };
            var xResponse = await _specificPlatform.HttpWebRequest.Post(getPar);
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"",
                logGuid, xResponse?.XmlData ?? String.Empty);

            // A null response or null XmlData becomes an empty string, which
            // GetContractAndPasswordResponse then reports as code 9.
            return xResponse?.XmlData ?? String.Empty;
        }

        private async Task<UserCredentialResponse> GetUsernameAndPassword(string logGuid, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, int loginAttemptNo, string lastLoginErrorMessage, BaseLoginResult result)
        {
            var msgText = String.Empty;
            // Attempt 0 gets the first-time text. For example, the second Execute after a status 1
            // response has attempt number 1 and shows "Der 1. Login-Versuch" with the bank's
            // description.
            if (loginAttemptNo > 0)
            {
                msgText =
                    $"Der {loginAttemptNo}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{lastLoginErrorMessage}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.";
            }
            else
            {
                msgText = "Bitte geben sie die fehlenden Vertragsdaten ein. Diese werden nicht gespeichert.";
            }

            return await _dialogManager.GetUserIdAndPasswordTask(_logType, loginAttemptNo, msgText, contractDetailDto, batchLogDto);
        }
    }
}
