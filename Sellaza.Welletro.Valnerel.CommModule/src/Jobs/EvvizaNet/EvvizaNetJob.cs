/*
 * Runs one bank contract's jobs against the Evviza service. SetData must be called first: it fixes
 * the language and builds the login manager from connection and OAuth settings read from the
 * per-bank profile configuration. ExecLogin then logs in, stores the result and, on success, saves
 * the upload session types, while IsLoginRequiredTask reports whether that stored result calls for
 * another login. ExecuteBatchLogItem picks a session handler by item type, gives it the stored
 * login result and the login manager's dialog manager, then updates and saves the item.
 * CreateHttpRequest turns the settings built by GetEvvizaParams into an HTTP request description.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using EvvizaNetSessionTypes = Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.SessionTypes;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet
{
    public class EvvizaNetJob : JobBase
    {
        private readonly EvvizaNetContractDTO _evvizaNetContractDto;
        private LoginManager _loginManager;

        private EvvizaLoginResult _loginResult;

        /// <summary>
        /// Static, so one value is shared by every instance and read each time settings or handlers
        /// are built; it starts as the JSON mode.
        /// </summary>
        public static string MESSAGE_MODE = EvvizaNetConstants.MESSAGE_MODE_JSON;

        public EvvizaNetJob(IHelperManager specificPlatform, EvvizaNetContractDTO evvizaNetContractDto)
            : base(specificPlatform)
        {
            _evvizaNetContractDto = evvizaNetContractDto;
        }

        #region Properties

        /// <summary>
        /// Constant answer: this job reports InProgress here whatever its login or item state.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.InProgress;

        #endregion

        #region Public interface methods

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            var logGuid = Guid.NewGuid().ToString();

            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);

            // Only the first character decides, and the match is case-sensitive: "en-GB" gives
            // "en" and "de" gives "de", while "EN" or "it" both give "fr". A null or empty code
            // gives "de".
            if (!String.IsNullOrEmpty(languageCode))
            {
                switch (languageCode.Substring(0, 1))
                {
                    case "e":
                        LanguageCode = "en";
                        break;
                    case "d":
                        LanguageCode = "de";
                        break;
                    default:
                        LanguageCode = "fr";
                        break;
                }
            }
            else
            {
                LanguageCode = "de";
            }
            // Built after LanguageCode is set, because GetEvvizaParams and GetEvvizaOAuthParams
            // copy it into AcceptLanguage. ExecLogin, ExecLogout and GetSessionHandler all use
            // _loginManager, so SetData has to run before any of them.
            _loginManager = new LoginManager(
                _evvizaNetContractDto,
                ValnerelIntraService,
                valnerelLogger,
                logType,
                SpecificPlatform,
                LanguageCode,
                GetSwCode(),
                GetSwVersion(),
                GetEvvizaParams(contractDetailDto.BankId, MESSAGE_MODE),
                GetEvvizaOAuthParams(contractDetailDto.BankId, MESSAGE_MODE, contractDetailDto.Number)
            );
        }

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            var logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "Entered EvvizaNetJob.ExecLogin: BatchLogDTO.Id = \"{0}\" EvvizaNetContractDTO.Number = \"{1}\"", BatchLogDto.Id, _evvizaNetContractDto.Contract.Number);
            BatchLogItemDto = item;
            var loginResult = await _loginManager.LoginTask(logGuid, BatchLogDto, BatchLogItemDto);
            // On IspSuccess the PAIN001 and PAIN008 session types are saved. On any other status
            // the bank's response message, or null when there is none, becomes the item's detail
            // text.
            if (loginResult.ExeResult.Status == ExeStatus.IspSuccess)
            {
                await SaveSessions(logGuid, _evvizaNetContractDto.Contract.BankId);
            }
            else
            {
                item.DetailInfo = loginResult.ExeResult?.BankResponse?.Message;
            }

            await ValnerelLogger.DebugTask(LogType, "Exit EvvizaNetJob.ExecLogin: {0}", loginResult.ExeResult);

            // Kept for IsLoginRequiredTask and passed to every handler that GetSessionHandler
            // creates, so items run before any login hand the handler a null result.
            _loginResult = loginResult;
            return loginResult.ExeResult;
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            // True when ExecLogin has not run yet, or when its last status was anything other than
            // IspSuccess.
            return _loginResult == null ||
                   _loginResult.ExeResult.Status != ExeStatus.IspSuccess; /* Repeat login, if login was not successful*/
        }

        public override async Task ExecLogout()
        {
            await _loginManager.Logout();
        }

        internal override string GetSwCode()
        {
            return Constants.SoftwareVersion;
        }

        internal override string GetSwVersion()
        {
            return "MELBETRA VALNEREL";
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType,
                    "ArgumentNullException in EvvizaNetJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            var logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType,
                @"Entered EvvizaNetJob.ExecuteBatchLogItem: BatchLogItemDTO.Type = ""{0}"" BatchLogItemDTO.Id = ""{1}""",
                item.Type, item.Id);

            BatchLogItemDto = item;
            // The item gets a start time and is marked in progress before the handler runs;
            // UpdateState and SaveTask record the outcome afterwards.
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.InProgress;
            // Fallback result with status IspTerminate and code 99, replaced by whichever branch
            // below runs.
            var result = new ExeResult
            {
                Status = ExeStatus.IspTerminate,
                Result = { ResultCode = 99, ResultDescription = string.Empty }
            };

            var sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                result = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);
                // The session is set inactive only when the handler asks for it and the result
                // code is exactly 1; any other code leaves the session as it is.
                if (sessionHandler.SetSessionInactive && result.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, "Not supported SessionTypeDTO!");
                result = new ExeResult { Status = ExeStatus.IspFatalError, Result = new Result { ResultCode = 99, ResultDescription = "Not supported SessionTypeDTO!" } };
            }

            // The state is updated from the result before the item is saved, so the saved item
            // carries the outcome.
            UpdateState(item, result);
            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType,
                     @"Exit EvvizaNetBaseJob.ExecuteBatchLogItem: BatchLogItemDTO.State = ""{0}"" BatchLogItemDTO.DetailInfo = ""{1}""",
                     item.State, item.DetailInfo);

        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Creates a new handler on each call, built with freshly read settings, the stored login
        /// result and the login manager's dialog manager. PAIN001 and PAIN008 uploads use the
        /// asynchronous-signing handler when the authentication type is "MAUTH" in any letter case,
        /// and the synchronous one otherwise. CAMT_053, CAMT_054 and MT940 share the download
        /// handler and are told apart by the type name passed last. Any other type throws
        /// NotImplementedException, which ExecuteBatchLogItem does not catch.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            ISessionHandler sessionHandler = null;
            switch (type)
            {
                case SessionTypeDTO.PAIN001:
                case SessionTypeDTO.PAIN008:
                    if (_loginManager.AuthenticationType.ToUpper() == "MAUTH")
                    {
                        sessionHandler = new EvvizaNetSessionTypes.UploadHandlerAsyncSigning(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetEvvizaParams(_evvizaNetContractDto.Contract.BankId, MESSAGE_MODE), _loginResult, _loginManager.UiDialogManager);
                    }
                    else
                    {
                        sessionHandler = new EvvizaNetSessionTypes.UploadHandlerSyncSigning(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetEvvizaParams(_evvizaNetContractDto.Contract.BankId, MESSAGE_MODE), _loginResult, _loginManager.UiDialogManager);
                    }
                    break;
                case SessionTypeDTO.CAMT_053:
                    sessionHandler = new EvvizaNetSessionTypes.DocumentDownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetEvvizaParams(_evvizaNetContractDto.Contract.BankId, MESSAGE_MODE), _loginResult, _loginManager.UiDialogManager, "CAMT_053");
                    break;
                case SessionTypeDTO.CAMT_054:
                    sessionHandler = new EvvizaNetSessionTypes.DocumentDownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetEvvizaParams(_evvizaNetContractDto.Contract.BankId, MESSAGE_MODE), _loginResult, _loginManager.UiDialogManager, "CAMT_054");
                    break;
                case SessionTypeDTO.MT940:
                    // MT940 is passed as "MT_940", with an underscore unlike the enum name.
                    sessionHandler = new EvvizaNetSessionTypes.DocumentDownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetEvvizaParams(_evvizaNetContractDto.Contract.BankId, MESSAGE_MODE), _loginResult, _loginManager.UiDialogManager, "MT_940");
                    break;
                default:
                    throw new NotImplementedException("Unsupported file type in EVVIZA.NET");
            }
            return sessionHandler;
        }

        /// <summary>
        /// Static, so it can be used without a job instance. A null or empty url falls back to
        /// paramsSellaza.Url: url "" with Url "host" yields "host". One encoding object serves both
        /// request and response, and both credential pairs are built even when the configured names
        /// are empty.
        /// </summary>
        public static XHttpWebRequestPar CreateHttpRequest(HttpMethod method, string url, int? timeout, string httpBody, EvvizaParams paramsSellaza)
        {
            // Encoding.GetEncoding throws if paramsSellaza.Encoding is not a known encoding name.
            var encoding = System.Text.Encoding.GetEncoding(paramsSellaza.Encoding);

            ICredentials httpCredentials = new NetworkCredential(paramsSellaza.BaseAuthUser, paramsSellaza.BaseAuthPwd);
            ICredentials httpProxyCredentials = new NetworkCredential(paramsSellaza.HttpProxyUser, paramsSellaza.HttpProxyPassword);

            return new XHttpWebRequestPar
            {
                Method = method,
                Url = string.IsNullOrEmpty(url) ? paramsSellaza.Url : url,
                HttpCredentials = httpCredentials,
                ProxyUrl = paramsSellaza.HttpProxy,
                ProxyCredentials = httpProxyCredentials,
                Timeout = timeout,
                UserAgent = paramsSellaza.UserAgent,
                ContentType = paramsSellaza.ContentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = httpBody,
                Accept = paramsSellaza.Accept,
                AcceptLanguage = paramsSellaza.AcceptLanguage
            };
        }

        #endregion

        /// <summary>
        /// Registers PAIN001 and PAIN008, as their integer values, through the base SaveSessions
        /// overload; ExecLogin calls it only after a successful login.
        /// </summary>
        private async Task SaveSessions(string logGuid, object bankId)
        {
            var sessionTypeList = new List<int>();

            sessionTypeList.Add((int)SessionTypeDTO.PAIN001);
            sessionTypeList.Add((int)SessionTypeDTO.PAIN008);

            await SaveSessions(sessionTypeList, logGuid, LogType);
        }

        /// <summary>
        /// When the bank's OverwriteParameters value is "Y" in any case (default "N"), the host,
        /// basic-auth credentials and ForceHTTP come from the bank's profile section; otherwise
        /// they come from built-in values. Each call rereads the configuration.
        /// </summary>
        protected virtual EvvizaParams GetEvvizaParams(string bankId, string messageMode)
        {
            var overwriteBankParameters = SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OverwriteParameters", "N", @".\isclnt.config.txt");
            var overwriteBankParametersBool = overwriteBankParameters.ToUpper() == "Y";

            var res = new EvvizaParams();

            res.Url = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "fqdn", string.Empty, @".\isclnt.config.txt")
                : @"mobile.evviza.ch";

            int timeOut;
            // A TimeOut value that does not parse leaves timeOut at 0, so "60000" gives 60000 and
            // "abc" gives 0. Only Pain001UploadTimeout is set from it.
            int.TryParse(SpecificPlatform.ConfigManager.GetProfileValue(bankId, "TimeOut", "60000", @".\isclnt.config.txt"), out timeOut);
            res.Pain001UploadTimeout = timeOut;
            res.BaseAuthUser = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "CredentialsU", string.Empty, @".\isclnt.config.txt")
                : EvvizaNetConstants.EVVIZA_BASE_AUTH_USER;
            res.BaseAuthPwd = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "CredentialsP", string.Empty, @".\isclnt.config.txt")
                : EvvizaNetConstants.EVVIZA_BASE_AUTH_PWD;

            var proxySettings = new ProxySettings(SpecificPlatform);
            // The proxy host and credentials come from ProxySettings when it is initialized, and
            // otherwise from the WinHttpProxy section, which is the same for every bank.
            if (proxySettings.IsInitialized)
            {
                res.HttpProxy = proxySettings.GetFullProxyIp();
                res.HttpProxyUser = proxySettings.ProxyUser;
                res.HttpProxyPassword = proxySettings.ProxyPassword;
            }
            else
            {
                res.HttpProxy = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, @".\isclnt.config.txt");
                res.HttpProxyUser = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, @".\isclnt.config.txt");
                res.HttpProxyPassword = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, @".\isclnt.config.txt");
            }
            res.UserAgent = Constants.UserAgent;

            // Any message mode other than the JSON constant selects the XML content type and the
            // XML accept header.
            res.ContentType = (messageMode == EvvizaNetConstants.MESSAGE_MODE_JSON) ? EvvizaNetConstants.CONTENT_TYPE_JSON : EvvizaNetConstants.CONTENT_TYPE_XML;
            res.Accept = (messageMode == EvvizaNetConstants.MESSAGE_MODE_JSON) ? EvvizaNetConstants.ACCEPT_JSON : EvvizaNetConstants.ACCEPT_XML;

            // Fixed encoding name, which CreateHttpRequest resolves once and uses for both request
            // and response.
            res.Encoding = "ISO-8859-1";

            // Stays "N" unless overriding is on; in that case the profile value (default "N") is
            // used as read, without upper-casing.
            res.ForceHTTP = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "ForceHTTP", "N", @".\isclnt.config.txt")
                : "N";
            res.AcceptLanguage = LanguageCode;

            return res;
        }

        /// <summary>
        /// Builds the OAuth login settings for the user given as userId. The
        /// overwriteBankParameters variable is reused three times: first for the override flag,
        /// then for the OAuthDisabled value, then for the OAuthInit value.
        /// </summary>
        protected virtual EvvizaOAuthRequestPar GetEvvizaOAuthParams(string bankId, string messageMode, string userId)
        {
            var parOAuth = new EvvizaOAuthRequestPar();
            parOAuth.UserId = userId;

            var overwriteBankParameters = SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OverwriteParameters", "N", @".\isclnt.config.txt");
            var overwriteBankParametersBool = overwriteBankParameters.ToUpper() == "Y";

            overwriteBankParameters = (overwriteBankParametersBool) ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OAuthDisabled", "", @".\isclnt.config.txt") : string.Empty;
            // True only when overriding is on and OAuthDisabled holds a non-empty value other than
            // "Y". For example, "N" gives true, while "Y", an empty value or no override give
            // false.
            parOAuth.OAuthLoginEnabled = !String.IsNullOrEmpty(overwriteBankParameters) && overwriteBankParameters.ToUpper() != "Y";
            parOAuth.Url = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "fqdn", string.Empty, @".\isclnt.config.txt")
                : "mobile.evviza.ch";
            parOAuth.Url_OAuth = (overwriteBankParametersBool)
                ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "fqdnOAuth", string.Empty, @".\isclnt.config.txt")
                : "auth.evviza.ch";

            parOAuth.UserAgent = Constants.UserAgent;

            overwriteBankParameters = (overwriteBankParametersBool) ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OAuthInit", "", @".\isclnt.config.txt") : string.Empty;
            // True when OAuthInit is empty or "Y" in any case, which covers every call without
            // override; "N" gives false.
            parOAuth.OAuthInit = (String.IsNullOrEmpty(overwriteBankParameters) || overwriteBankParameters.ToUpper() == "Y");

            parOAuth.AcceptLanguage = LanguageCode;

            return parOAuth;
        }

    }
}
