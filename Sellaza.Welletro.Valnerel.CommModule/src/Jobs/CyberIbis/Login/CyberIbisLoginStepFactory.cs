/*
 * Runs a two-stage login against the bank's web interface. The factory first hands out a
 * username-and-password step, then inspects each step's result to pick the next one. Result codes
 * 4711 or 1 send the flow back to that same first step. A non-zero list id or one-time-password
 * position yields a TanEntryLoginStep, and anything else ends the chain with null. The TAN step
 * asks the user, through the dialog manager, for the code at the requested position of the code
 * list, posts it to the second-step login URL and turns the status comment in the returned page
 * into a result carrying a security token. Both steps share the configuration given to the
 * factory, including the language code it normalizes once in its constructor.
 */
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.Login
{
    public class CyberIbisLoginStepFactory : ILoginStepFactory
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly CyberIbisContractDTO _cyberIbisContractDto;
        private readonly CyberIbisParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;

        /// <summary>
        /// Two-letter code ("fr", "en", "it" or "de") derived once from the single-letter input; it
        /// is passed to every step and sent as the lang query parameter.
        /// </summary>
        private readonly string _languageCode;
        /// <summary>
        /// Set only by GetFirstStep; GetStep hands back this same instance when the login has to
        /// restart, so it stays null until GetFirstStep has been called.
        /// </summary>
        private UsernameAndPasswordLoginStep _firstLoginStep;

        public CyberIbisLoginStepFactory(
            DialogManager dialogManager,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            string swCode,
            string swVersion,
            CyberIbisContractDTO cyberIbisContractDto,
            string languageCode,
            CyberIbisParams sellazaParams,
            IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _swCode = swCode;
            _swVersion = swVersion;
            _cyberIbisContractDto = cyberIbisContractDto;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;

            // Any input other than "f", "e" or "i", including null or an empty string, falls to
            // the default; for example "i" becomes "it" and "x" becomes "de".
            switch (languageCode)
            {
                case "f": _languageCode = "fr"; break;
                case "e": _languageCode = "en"; break;
                case "i": _languageCode = "it"; break;
                case "d": default: _languageCode = "de"; break;
            }
        }

        /// <summary>
        /// Builds a fresh first step on every call and remembers it, replacing any earlier instance
        /// that GetStep would otherwise return.
        /// </summary>
        public IStep GetFirstStep()
        {
            _firstLoginStep = new UsernameAndPasswordLoginStep(
                _dialogManager,
                _valnerelLogger,
                _logType,
                _cyberIbisContractDto,
                _languageCode,
                _swCode,
                _swVersion,
                _sellazaParams,
                _specificPlatform);

            return _firstLoginStep;
        }

        /// <summary>
        /// Callers must call GetFirstStep before this; otherwise the restart branch returns null,
        /// which is indistinguishable from the end-of-chain signal below.
        /// </summary>
        public IStep GetStep(BaseLoginResult prevoiousStepResult)
        {
            // Codes 4711 and 1 repeat the username-and-password step instead of moving on; code 1
            // is also the code GetResponse gives its authorization error text.
            if (prevoiousStepResult.Result.ResultCode == 4711
                || prevoiousStepResult.Result.ResultCode == 1)
            {
                return _firstLoginStep;
            }

            // From here the result must be a CyberIbisLoginResult; any other BaseLoginResult
            // subtype makes this cast throw InvalidCastException.
            var prevoiousStepMessage = (CyberIbisLoginResult)prevoiousStepResult;

            // if the bank asks for a code from the code list, the code has to be entered in a further step.
            if (prevoiousStepMessage.ListId != 0 || prevoiousStepMessage.OtpPosition != 0)
            {
                // A new instance per request, so no state from an earlier TAN attempt carries
                // over.
                return new TanEntryLoginStep(_dialogManager, _valnerelLogger, _logType, _cyberIbisContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
            }

            // no more stepps required => all done
            return null;
        }
    }

    /// <summary>
    /// Second login step: gets a code-list entry from the user and submits it to the bank,
    /// producing a result whose Status tells the caller whether to continue.
    /// </summary>
    internal class TanEntryLoginStep : IStep
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly CyberIbisContractDTO _cyberIbisContractDto;
        private readonly string _languageCode;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly CyberIbisParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;

        public TanEntryLoginStep(
            DialogManager dialogManager,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            CyberIbisContractDTO cyberIbisContractDto,
            string languageCode,
            string swCode,
            string swVersion,
            CyberIbisParams sellazaParams,
            IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _cyberIbisContractDto = cyberIbisContractDto;
            _languageCode = languageCode;
            _swCode = swCode;
            _swVersion = swVersion;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        /// <summary>
        /// lastLoginResult must be a CyberIbisLoginResult, since both casts below require it and
        /// its OtpPosition and ListId form the user prompt.
        /// </summary>
        public async Task<BaseLoginResult> Execute(
            string logGuid,
            string password, 
            ContractDetailDTO contractDetailDto, 
            BatchLogDTO batchLogDto, 
            BatchLogItemDTO batchLogItem, 
            FileInfoDTO certInfo, 
            string certPassword, 
            BaseLoginResult lastLoginResult)
        {
            // Starts as a fatal error so the cancel path needs no further setup; the normal path
            // replaces this object entirely.
            var result = new CyberIbisLoginResult
            {
                Result = new Result(),
                Status = ExeStatus.IspFatalError
            };

            var lastLoginMessage = (CyberIbisLoginResult)lastLoginResult;
            CodeResponse tan = await GetTan(logGuid, contractDetailDto, batchLogDto, batchLogItem, lastLoginMessage).ConfigureAwait(false);

            // GetTan may return null, and in that case the session ends as if the dialog was
            // cancelled.
            if (tan == null || tan.IsCanceled)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"", logGuid)
                    .ConfigureAwait(false);

                result.Status = ExeStatus.IspFatalError;

                return result;
            }

            // The returned result replaces the placeholder, so its Status comes from
            // LoginWithTanTask: IspContinue for code 0, IspError for any other parsed code.
            result = await LoginWithTanTask(logGuid, contractDetailDto, tan.Code, (CyberIbisLoginResult)lastLoginResult)
                .ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Request and parsing failures do not propagate: an exception becomes result code -1 with
        /// its message in the description and is logged as fatal after the try/catch, not rethrown.
        /// </summary>
        private async Task<CyberIbisLoginResult> LoginWithTanTask(string logGuid, ContractDetailDTO contractDetailDto, string code, CyberIbisLoginResult lastLoginMessage)
        {
            ExceptionDispatchInfo capturedException = null;
            var res = new CyberIbisLoginResult();

            try
            {
                var xmlRes = await Post2BankTan(logGuid, contractDetailDto.Number, code, lastLoginMessage).ConfigureAwait(false);

                res = GetResponse(xmlRes);
                // Only code 0 continues; a page reporting, for example, status 99998 gives
                // IspError together with the matching description from GetResponse.
                res.Status = res.Result.ResultCode == 0
                    ? ExeStatus.IspContinue
                    : ExeStatus.IspError;
            }
            catch(Exception ex)
            {
                // Kept so the exception can be logged by an awaited call outside the catch block.
                capturedException = ExceptionDispatchInfo.Capture(ex);

                res.Result = new Result
                {
                    ResultCode = -1,
                    ResultDescription = String.Format("LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithTanTask: Message = \"{1}\"", logGuid, ex.Message)
                };
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger
                    .FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithTanTask: ", logGuid)
                    .ConfigureAwait(false);
            }

            return res;
        }

        /// <summary>
        /// Reads the bank's status from an HTML comment marker in the page text. Code 9 means the
        /// marker is missing, and 99 means the status is missing or not an integer; otherwise the
        /// bank's own number is kept. The Status set here is always overwritten by
        /// LoginWithTanTask.
        /// </summary>
        private CyberIbisLoginResult GetResponse(string xmlRes)
        {
            var result = new CyberIbisLoginResult
            {
                Result = new Result
                {
                    ResultCode = 0
                },
                Status = ExeStatus.IspError
            };

            // An empty string, which Post2BankTan returns when the platform gives back no response
            // object, has no marker and ends here with code 9.
            var start = xmlRes.IndexOf(@"<!-- COMFORTLINK STATUS=");
            if (start < 0)
            {
                result.Result.ResultCode = 9;
                result.Result.ResultDescription = @"Error: Cannot find tag 'STATUS'.";

                return result;
            }

            // Passing start ties the lookup to the marker found above rather than to the beginning
            // of the page.
            var status = StringUtil.ExtractSubString(xmlRes, "STATUS=", " ", start);
            if (String.IsNullOrEmpty(status))
            {
                result.Result.ResultCode = 99;
                result.Result.ResultDescription = @"Error: Cannot find tag 'STATUS'.";

                return result;
            }
            int resultCode;
            // For example a status text of "0" parses to 0 and goes on to the token, while "OK"
            // fails here and yields 99.
            if (!Int32.TryParse(status, out resultCode))
            {
                result.Result.ResultCode = 99;
                result.Result.ResultDescription = String.Format(@"Unexpected page received! 'STATUS' Not an integer.");

                return result;
            }
            result.Result.ResultCode = resultCode;
            switch (resultCode)
            {
                case 1:
                    result.Result.ResultDescription = @"Error: Fehlerhafte Autorisierung.";
                    break;
                case 99998:
                    result.Result.ResultDescription = @"Error: Vertrag gesperrt.";
                    break;
                case 99999:
                    result.Result.ResultDescription = @"Error: Allgemeiner fataler Fehler.";
                    break;
                case 0:
                    break; // All OK
                default:
                    result.Result.ResultDescription = String.Format(@"Error: Fehler Nr. {0}. (Fehlertext unbekannt)", resultCode);
                    break;

            }

            // Error results carry no security token; only status 0 reaches the token lookup.
            if (resultCode != 0)
            {
                return result;
            }

            // The token is taken after SECURITYTOKEN= up to the comment's closing "-->", searching
            // from the same marker position.
            result.SecurityToken = StringUtil.ExtractSubString(xmlRes, "SECURITYTOKEN=", "-->", start);

            return result;
        }

        /// <summary>
        /// Sends the code as the oneTimePwd query parameter of a POST with an empty body; returns
        /// the page text, or an empty string when the platform returns no response object.
        /// </summary>
        private async Task<string> Post2BankTan(string logGuid, string number, string code, CyberIbisLoginResult lastLoginMessage)
        {
            var encoding = Encoding.GetEncoding("ISO-8859-1");
            int? timeout = null;
            var contentType = "application/x-www-form-urlencoded";
            var accept = "*/*";

            // The {0} placeholder puts _sellazaParams.Url directly in front of
            // "login.secondstep.jspa", so that value must supply the host and any path prefix,
            // including its trailing separator.
            const string url = "https://{0}login.secondstep.jspa"; // here we connect directly to the bank
            var loginUrl = String.Format("{0}?lang={1}&bank={2}&oneTimePwd={3}", String.Format(url, _sellazaParams.Url), _languageCode, _sellazaParams.CyberIbisId, code);
            // The logged copy carries "xxx" in place of the code, so the entered one-time code
            // does not reach the info log.
            var urlMessssage = String.Format("{0}?lang={1}&bank={2}&oneTimePwd={3}", String.Format(url, _sellazaParams.Url), _languageCode, _sellazaParams.CyberIbisId, "xxx");

            await _valnerelLogger
                .InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"", logGuid, _sellazaParams.HttpProxy, _sellazaParams.HttpProxyUser, _sellazaParams.UserAgent ?? String.Empty, urlMessssage)
                .ConfigureAwait(false);

            ICredentials proxyCredentials = null;
            // Proxy credentials are built only when a proxy user name is set; a password without a
            // user name is ignored.
            if (!String.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                proxyCredentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            var request = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = loginUrl,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                Timeout = timeout,
                UserAgent = _sellazaParams.UserAgent,
                ContentType = contentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = string.Empty,
                Accept = accept
            };

            var xResponse = await _specificPlatform.HttpWebRequest.Post(request).ConfigureAwait(false);

            await _valnerelLogger
                .InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xResponse != null ? xResponse.XmlData : String.Empty)
                .ConfigureAwait(false);

            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        /// <summary>
        /// Returns whatever the dialog manager gives, null included; null and cancellation are only
        /// logged here and are acted on by Execute.
        /// </summary>
        private async Task<CodeResponse> GetTan(string logGuid, ContractDetailDTO contractDetail, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, CyberIbisLoginResult lastStepResult)
        {
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered SellazaLoginCode.GetCodeTask", logGuid).ConfigureAwait(false);

            // With OtpPosition 3 and ListId 12, the prompt asks for the code at position '3' of
            // list 12.
            var message = String.Format("Bitte geben Sie den Code von Position '{0}' der Streichliste {1} ein.", lastStepResult.OtpPosition, lastStepResult.ListId);

            CodeResponse response = await _dialogManager.GetCodeTask(
                        QuestionType.MatrixTan,
                        contractDetail,
                        batchLog,
                        message,
                        Guid.Empty)
                .ConfigureAwait(false);

            if (response == null)
            {
                await _valnerelLogger
                    .DebugTask(_logType, "LogGuid = \"{0}\" Message = \"TAN / CODE not received!\"", logGuid)
                    .ConfigureAwait(false);
            }
            else if (response.IsCanceled)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session canceled by the user!\"", logGuid)
                    .ConfigureAwait(false);
            }

            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit SellazaLoginCode.GetCodeTask", logGuid).ConfigureAwait(false);

            return response;
        }
    }
}
