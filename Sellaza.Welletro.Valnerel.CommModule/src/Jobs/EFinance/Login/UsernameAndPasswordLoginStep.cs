/*
 * Prompts the user for an ID and password, then logs in to the bank with those credentials and the
 * contract number, allowing up to five attempts. Execute repeats a cycle: GetUsernameAndPassword
 * shows a dialog, LoginWithContractAndPasswordTask sends the credentials and turns the outcome
 * into a BaseLoginResult, and Post2BankContractAndPwd builds and sends the HTTP request.
 * GetContractAndPasswordResponse reads the reply by pulling out text between BEGIN_/END_ marker
 * pairs. Each failed result is carried into the next prompt so the user sees the bank's message,
 * and the last failure is returned once the attempts run out.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.Login
{
    /// <summary>
    /// One login step that gathers credentials through DialogManager and checks them with a single
    /// request per attempt; it holds no state between calls to Execute.
    /// </summary>
    public class UsernameAndPasswordLoginStep : Common.Login.IStep
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly EFinanceContractDTO _eFinanceContractDto;
        private readonly string _languageCode;
        /// <summary>
        /// Used as the value next to the efinanceswcode lookup and written unchanged into the
        /// logged request URL.
        /// </summary>
        private readonly string _applicatiom;
        private readonly string _version;
        private readonly SellazaParams _sellazaParams;
        /// <summary>
        /// Supplies the HTTP transport used by Post2BankContractAndPwd.
        /// </summary>
        private readonly IHelperManager _specificPlatform;

        public UsernameAndPasswordLoginStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
            EFinanceContractDTO eFinanceContractDto, string languageCode, string applicatiom, string version, SellazaParams sellazaParams, IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _eFinanceContractDto = eFinanceContractDto;
            _languageCode = languageCode;
            _applicatiom = applicatiom;
            _version = version;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// Execute login step.
        /// </summary>
        /// <param name="logGuid">Current logging guid.</param>
        /// <param name="password">Password of user.</param>
        /// <param name="contractDetailDto">Currently used contract.</param>
        /// <param name="batchLogDto">Currently running batchlog.</param>
        /// <param name="batchLogItem">Currently runnig job.</param>
        /// <param name="certInfo">Certificate file.</param>
        /// <param name="certPassword">DB auth for certificate file.</param>
        /// <param name="lastLoginErrorMessage">Last login error.</param>
        /// <returns>Login result.</returns>
        public async Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto,
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword, BaseLoginResult lastLoginErrorMessage)
        {
            BaseLoginResult res = new BaseLoginResult();

            // The counter only moves after a failed attempt; success or cancellation returns from
            // inside the loop.
            const int maxAttempts = 5;
            int loginAttemptNo = 0;
            while (loginAttemptNo < maxAttempts)
            {
                // On a retry the prompt text comes from the bank's reply to the previous failed
                // attempt in this loop.
                UserCredentialResponse ucResponse = await GetUsernameAndPassword(logGuid, contractDetailDto, batchLogDto, loginAttemptNo,lastLoginErrorMessage?.Result.ResultDescription, res);

                // A null dialog response counts as a cancellation, so the job ends with
                // IspTerminate instead of sending empty credentials.
                if (ucResponse == null || (ucResponse.IsCanceled))
                {
                    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"", logGuid);
                    res.Status = ExeStatus.IspTerminate;
                    return res;
                }

                BaseLoginResult loginResult = await LoginWithContractAndPasswordTask(ucResponse, logGuid, contractDetailDto, batchLogItem);
                // ResultCode 0 is the only success value; GetContractAndPasswordResponse sets it
                // only when the bank reports error number 0.
                if (loginResult.Result.ResultCode == 0)
                {
                    return loginResult;
                }

                // The caller's lastLoginErrorMessage is replaced here, so later prompts show the
                // newest bank message instead of the one passed in.
                lastLoginErrorMessage = loginResult;
                loginAttemptNo++;
            }

            // Reached only after five failed attempts. The result returned is the last failed
            // attempt's, so Status and Result carry the last bank error.
            return lastLoginErrorMessage;
        }

        #region Private method



        /// <summary>
        /// Login with contract number and password.
        /// </summary>
        /// <param name="userCredential">PostFinance ID , password, contract number given by user.</param>
        /// <param name="logGuid">Current loggin guid.</param>
        /// <param name="contractDetailDto">Currently used contract.</param>
        /// <param name="batchLogItem">Current batch log item.</param>
        /// <returns>Login result.</returns>
        private async Task<BaseLoginResult> LoginWithContractAndPasswordTask(UserCredentialResponse userCredential,
            string logGuid, ContractDetailDTO contractDetailDto, BatchLogItemDTO batchLogItem)
        {
            // Capturing the exception lets the fatal log be awaited after the catch block, while
            // the method still returns an error result instead of rethrowing.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;
            BaseLoginResult res = new BaseLoginResult();
            try
            {
                res = GetContractAndPasswordResponse(await Post2BankContractAndPwd(logGuid, contractDetailDto.Number, userCredential.Password, batchLogItem, userCredential.UserId));

                // Status is derived here from the parsed code. This also covers code 99, for which
                // the parser leaves Status unset; 99 therefore ends up as IspError.
                res.Status = (res.Result.ResultCode == 0 ? ExeStatus.OK : ExeStatus.IspError);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Status = ExeStatus.IspError;
                // Code -1 marks a thrown exception, for example a transport failure, as distinct
                // from 99 for an unreadable reply and from the bank's own nonzero codes.
                res.Result = new Result()
                {
                    ResultCode = -1, // Fatal Exception
                    ResultDescription =
                        $"LogGuid = \"{logGuid}\" Exception in SellazaLoginCode.{nameof(LoginWithContractAndPasswordTask)}: Message = \"{ex.Message}\""
                };
            }

            if (capturedException != null && capturedException.SourceException != null)
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: ", logGuid);

            return res;
        }

        /// <summary>
        /// Parse server response.
        /// </summary>
        /// <param name="xmlRes">Server response string.</param>
        /// <returns>Parsed server response.</returns>
        private BaseLoginResult GetContractAndPasswordResponse(string xmlRes)
        {
            // The bank's reply marks each field with a pair of plain-text markers, and values are
            // taken from between them.
            const string errNumBeg = "BEGIN_ERROR_NUMB";
            const string errNumEnd = "END_ERROR_NUMB";

            // The code starts at 0 and is overwritten on every path below, so no reply is accepted
            // without an explicit error number.
            BaseLoginResult res = new BaseLoginResult() { Result = new Result() { ResultCode = 0 } };

            string errStr = StringUtil.ExtractSubString(xmlRes, errNumBeg, errNumEnd);
            // When the markers are missing, or when the reply is the empty string that
            // Post2BankContractAndPwd returns for no response, the result is code 99.
            if (string.IsNullOrEmpty(errStr))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = "Unexpected page received! <ErrorCode>";

                return res;
            }

            int errCode;
            // Text such as "ABC" between the markers also gives code 99. Text such as " 0 " parses
            // as 0, because int.TryParse allows leading and trailing whitespace by default.
            if (!int.TryParse(errStr, out errCode))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";

                return res;
            }

            res.Result.ResultCode = errCode;

            // Example: a reply containing BEGIN_ERROR_NUMB12END_ERROR_NUMB gives code 12, with the
            // text between BEGIN_ERROR_MSG and END_ERROR_MSG as its description, or the default
            // text if that part is blank.
            if (res.Result.ResultCode != 0)
            {
                res.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, "BEGIN_ERROR_MSG", "END_ERROR_MSG");
                if (string.IsNullOrWhiteSpace(res.Result.ResultDescription)) res.Result.ResultDescription = "unknown error. (default error text)";
                res.Status = ExeStatus.IspError;
            }

            // Challenge and session IDs are read whatever the error code is, with CR and LF
            // removed so that values split across lines come out as one token.
            res.ChellangeId = StringUtil.ExtractSubString(xmlRes, "BEGIN_CHALLENGE", "END_CHALLENGE").Replace("\r","").Replace("\n","");
            res.SessionId = StringUtil.ExtractSubString(xmlRes, "BEGIN_SESS_TEMP_ID", "END_SESS_TEMP_ID").Replace("\r","").Replace("\n","");

            return res;
        }

        /// <summary>
        /// Send login XHttpRequest.
        /// </summary>
        /// <param name="logGuid">Current logging guid.</param>
        /// <param name="number">Contract number.</param>
        /// <param name="password">Login password.</param>
        /// <param name="batchLogItem">Current dowload/upload job.</param>
        /// <param name="userId">FinanceID</param>
        /// <returns>Server response xml string.</returns>
        private async Task<string> Post2BankContractAndPwd(string logGuid, string number, string password, BatchLogItemDTO batchLogItem, string userId)
        {
            // Only the password is percent-encoded before it goes into the query string. The
            // contract number, user ID and other values are inserted as they are.
            string urlEncodedPassword = Uri.EscapeDataString(password);
            string loginPath = "https://e-finance.postfinance.ch/ef/secure/fsw/onl_kdl_sess.sw_login_a";

            //Ursprung = Vendor app code
            string urs = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "efinanceswcode", "value", _applicatiom);
            //Ursprung Vers. = Vendor version
            string ursVers = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "efinanceswversion", "value", _version);
            //"Server Software Major version number API: 7
            var serverSwMajorVersion = "7";
            //"Server Software Minor Version number API: 4"
            var serverSwMinorVersion = "4";
            // All login data travels in the query string. The two version values are fixed at 7
            // and 4 for every request.
            string loginString =
                $"{loginPath}?p_etn_nr={number}&p_userid={userId}&p_passw={urlEncodedPassword}&p_spr_cd={_languageCode}&p_ursprung={urs}&p_ursprung_vers={ursVers}&p_ss_vers_major={serverSwMajorVersion}&p_ss_vers_minor={serverSwMinorVersion}";

            // Copy of the URL used only for logging, with the password replaced by xxx.
            string loginString2LOG =
                $"{loginPath}?p_etn_nr={number}&p_userid={userId}&p_passw={"xxx"}&p_spr_cd={_languageCode}&p_ursprung={_applicatiom}&p_ursprung_vers={_version}&p_ss_vers_major={serverSwMajorVersion}&p_ss_vers_minor={serverSwMinorVersion}";

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                logGuid, _sellazaParams.HttpProxy, _sellazaParams.HttpProxyUser, _sellazaParams.UserAgent ?? string.Empty, loginString2LOG);

            // Proxy credentials are attached only when a proxy user name is set. Otherwise cred
            // stays null and the proxy, if any, is used without authentication.
            ICredentials cred = null;
            if (! string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                cred = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            // A null timeout together with an empty content type and message means the request
            // carries no body and gets no explicit timeout of its own.
            int? timeout = null;
            string contentType = string.Empty;
            string msg = string.Empty;
            // ISO-8859-1 is used for both request and response, so accented characters in the
            // reply are decoded in that code page.
            Encoding encT = Encoding.GetEncoding("ISO-8859-1");
            XHttpWebRequestPar xHttpPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = loginString,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = cred,
                Timeout = timeout,
                UserAgent = _sellazaParams.UserAgent,
                ContentType = contentType,
                Message = msg,
                RequestEncoding = encT,
                ResponseEncoding = encT
            };
            // The transport method is named Post, but the parameters ask for an HTTP GET.
            XHttpWebResponse xResponse = await _specificPlatform.HttpWebRequest.Post(xHttpPar);
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty);

            // A null response becomes an empty string, which the parser reports as code 99.
            return xResponse?.XmlData ?? string.Empty;
        }

        #endregion

        private async Task<UserCredentialResponse> GetUsernameAndPassword(string logGuid, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, int loginAttemptNo, string lastLoginErrorMessage, BaseLoginResult result)
        {
            // Example: after the first failure loginAttemptNo is 1, so the prompt reads "Der 1.
            // Login-Versuch war nicht erfolgreich" followed by the bank's message.
            string text = String.Empty;
            if (loginAttemptNo > 0)
            {
                text = $"Der {loginAttemptNo}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{lastLoginErrorMessage}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.";
            }
            else
            {
                text = "Bitte geben sie die fehlenden Vertragsdaten ein. Diese werden nicht gespeichert.";
            }

            // The attempt number is also passed to the dialog, along with the contract and the
            // batch log.
            return await _dialogManager.GetUserIdAccountAndPasswordTask(_logType, loginAttemptNo, text, contractDetailDto, batchLogDto);
        }
    }
}
