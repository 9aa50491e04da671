/*
 * Runs one e-finance contract through login, per-item session work and logout for the batch
 * framework. SetData must run first, because it maps the language code and builds the proxy
 * parameters and the LoginManager that ExecLogin uses. ExecLogin stores the session id and the
 * login result. GetSessionHandler hands both to each handler it creates, so items run before a
 * login get handlers with a null session id. ExecuteBatchLogItem picks a handler from the item's
 * session type, runs it and saves the item's updated state. ExecLogout posts a session exit for
 * the stored session id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance
{
    /// <summary>
    /// The EFinance base job mock implementation whihc encapsulates the EFinance job in this
    /// assembly. Bank specific real implementations would derive from this component.
    /// </summary>
    public class EFinanceBaseJob : JobBase
    {
        /// <summary>
        /// Shared with the LoginManager and with every session handler; ExecLogin overwrites its
        /// Password when the login returns a new one, so later handlers see the changed value.
        /// </summary>
        private readonly EFinanceContractDTO _contract;
        /// <summary>
        /// Created in SetData; ExecLogin calls it without a null check, so SetData has to run
        /// before any login.
        /// </summary>
        private LoginManager _loginManager;
        /// <summary>
        /// Proxy settings built once in SetData and passed to each session handler; ExecLogout
        /// builds its own fresh copy instead of using this one.
        /// </summary>
        private SellazaParams _params;
        /// <summary>
        /// Session id from the most recent ExecLogin, used in the logout URL and captured by every
        /// handler at construction.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Stays null until ExecLogin receives a result of type EFinanaceLoginResult;
        /// IsLoginRequiredTask and the EBill handler read it.
        /// </summary>
        private EFinanaceLoginResult _loginResult;

        public EFinanceBaseJob(IHelperManager specificPlatform, EFinanceContractDTO eFinanceContractDto)
            : base(specificPlatform)
        {
            _contract = eFinanceContractDto;
        }

        public override ExecStateDTO UserInteractionRequired
        {
            get { return ExecStateDTO.INPUT; }
        }

        /// <summary>
        /// The same code and version are the defaults that BaseUploadHandler sends as origin fields
        /// when a batch item's parameters carry none.
        /// </summary>
        internal override string GetSwCode()
        {
            return "572";
        }

        internal override string GetSwVersion()
        {
            return "4.40830(f)";
        }

        /// <summary>
        /// Sets all member variables required for the job execution.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            string logGuid = Guid.NewGuid().ToString();

            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);
            // Only the first character is used and the match is case-sensitive: "fr" gives "2" and
            // "it" gives "3", while "FR", "de" or a null or empty code all end up as "1".
            if (!string.IsNullOrEmpty(languageCode))
            {
                switch (languageCode.Substring(0, 1))
                {
                    case "f":
                        LanguageCode = "2"; // F
                        break;
                    case "e":
                        LanguageCode = "4"; // E
                        break;
                    case "i":
                        LanguageCode = "3"; // I
                        break;
                    default:
                        LanguageCode = "1"; // D
                        break;
                }
            }
            else
            {
                LanguageCode = "1";
            }

            _params = GetSellazaParams();
            // The LoginManager receives the caller's languageCode unchanged rather than the mapped
            // digit in LanguageCode, and it gets a second freshly built SellazaParams rather than
            // _params.
            _loginManager = new LoginManager(_contract, ValnerelIntraService, valnerelLogger, logType,
                SpecificPlatform, languageCode, GetSwCode(), GetSwVersion(), GetSellazaParams());

            // Marks the batch log as needing no further user interaction once the job's members
            // are set up.
            await BatchLogUtil.SetNoMoreUserInteractionTask(logType, batchLogDto, ValnerelIntraService, valnerelLogger);
        }

        protected virtual SellazaParams GetSellazaParams()
        {
            ProxySettings proxySettings = new ProxySettings(SpecificPlatform);

            // An initialized ProxySettings supplies all three values; otherwise each one is read
            // separately from the WinHttpProxy section of the local config file and defaults to an
            // empty string.
            SellazaParams returnValue = new SellazaParams
            {
                HttpProxy = proxySettings.IsInitialized ? proxySettings.GetFullProxyIp() : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, ".\\isclnt.config.txt"),
                HttpProxyUser = proxySettings.IsInitialized ? proxySettings.ProxyUser : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, ".\\isclnt.config.txt"),
                HttpProxyPassword = proxySettings.IsInitialized ? proxySettings.ProxyPassword : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, ".\\isclnt.config.txt")
            };

            return returnValue;
        }

        /// <summary>
        /// Executes the BankConnect EFinance Login. This method is a callback from the framework.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>A task result as EXE_RESULT instance.</returns>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered EFinanceBaseJob.ExecLogin: BatchLogDTO.Id = \"{1}\" EFinanceContractDTO.Number = \"{2}\"", logGuid, BatchLogDto.Id, _contract.Contract.Number);

            BatchLogItemDto = item;

            // Logs in with the stored contract password; the result carries the status, the
            // session id and possibly a password the user changed during login.
            BaseLoginResult loginResult = await _loginManager.LoginTask(logGuid, _contract.Password, _contract.Contract, BatchLogDto, BatchLogItemDto, null, null);
            // The changed password is saved to the contract whatever the login status turns out to
            // be.
            if (!string.IsNullOrEmpty(loginResult.NewPassword))
            {
                // Update the login password if the user has changed it during the login process
                _contract.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(_contract);
            }
            // Session types are registered only on IspSuccess; any other status returns without
            // saving them.
            if (loginResult.Status == ExeStatus.IspSuccess)
            {
                await SaveEFinanceSessions(logGuid, _contract.Contract.BankId);
            }
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit EFinanceBaseJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.Status);
            // Session id and result are stored regardless of status; the as-cast leaves
            // _loginResult null for any other result type, so IsLoginRequiredTask keeps returning
            // true in that case.
            _sessionId = loginResult.SessionId;
            _loginResult = loginResult as EFinanaceLoginResult;
            return new ExeResult
            {
                Status = loginResult.Status,
                Result = loginResult.Result
            };
        }


        /// <summary>
        /// SaveEFinanceSessions only gets executed if the login was successful.
        /// To use this method continue development from BatchCollection, method BatchLoginAsync
        /// </summary>
        private async Task SaveEFinanceSessions(string logGuid, object bankId)
        {
            // Lists 17 session types, and each of them has a case in GetSessionHandler, so none of
            // the saved types is reported as not supported.
            List<int> sessionTypes = new List<int>
            {
                (int) SessionTypeDTO.EzagUploadGlaeubiger,
                (int) SessionTypeDTO.EzagUploadSchuldner,
                (int) SessionTypeDTO.EzagDowloadGlaeubiger,
                (int) SessionTypeDTO.EzagDownloadSchuldner,
                (int) SessionTypeDTO.EzagDowloadZwangsvollstreckung,
                (int) SessionTypeDTO.RemaUpload,
                (int) SessionTypeDTO.RemaDownload,
                (int) SessionTypeDTO.CenterSaldo,
                (int) SessionTypeDTO.CenterDataCmd,
                (int) SessionTypeDTO.CenterUpload,
                (int) SessionTypeDTO.CenterDownload,
                (int) SessionTypeDTO.ParamPTxD,
                (int) SessionTypeDTO.ParamPRqst,
                (int) SessionTypeDTO.ParamPEvaL,
                (int) SessionTypeDTO.EBill,
                (int) SessionTypeDTO.BillSplitterExport,
                (int) SessionTypeDTO.EpsConsultingSummary
            };
            await SaveSessions(sessionTypes, logGuid, LogType);
        } //SaveEFinanceSessions

        /// <summary>
        /// A login is needed until ExecLogin has stored a login result.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {
            return _loginResult == null;
        }

        public override async Task ExecLogout()
        {
            string url = string.Format("https://{0}/neu/onl_kdl_sess.sw_sess_exit", "e-finance.postfinance.ch");

            // The session id goes into the query string; with a null _sessionId, as before any
            // login, String.Format writes the parameter as empty.
            string composedUrl = String.Format("{0}?p_sess_id={1}", url, _sessionId);
            SellazaParams sellazaParams = GetSellazaParams();

            System.Net.ICredentials proxyCredentials = null;
            // Proxy credentials are attached only when a proxy user is configured; a password
            // without a user is ignored.
            if (!string.IsNullOrEmpty(sellazaParams.HttpProxyUser))
                proxyCredentials = (new System.Net.NetworkCredential(sellazaParams.HttpProxyUser, sellazaParams.HttpProxyPassword));

            int? timeout = null;
            string contentType = string.Empty;
            // The request body is empty, because the exit is signalled by the URL alone; the
            // response of the post is not read.
            string message = string.Empty;
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("ISO-8859-1");
            var webPar = new XHelper.ServiceContracts.Data.XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.POST,
                Url = composedUrl,
                ProxyUrl = sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                Timeout = timeout,
                UserAgent = sellazaParams.UserAgent,
                ContentType = contentType,
                Message = message,
                RequestEncoding = enc,
                ResponseEncoding = enc
            };

            await SpecificPlatform.HttpWebRequest.Post(webPar);
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in EFinanceBaseJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }

            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered EFinanceBaseJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"", logGuid, BatchLogDto.Id, item.Id, item.Type);

            BatchLogItemDto = item;
            // The item is marked PENDING with a start time before its handler runs; UpdateState
            // later sets the final state from exeResult.
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.PENDING;

            ExeResult exeResult = new ExeResult
            {
                Status = ExeStatus.IspTerminate,
                Result = new Result
                {
                    ResultCode = 99,
                    ResultDescription = string.Empty
                }
            };
            // Returns null for any session type the switch does not list, which leads to the
            // fatal-error branch below.
            ISessionHandler sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                exeResult = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);
                // Only handlers that ask for it, and only when they return ResultCode 1,
                // deactivate the session type; other codes leave it active.
                if (sessionHandler.SetSessionInactive)
                {
                    if (exeResult.Result.ResultCode == 1)
                    {
                        await SetSessionInactive(item.Type);
                    }
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
                // An unsupported type is reported as IspFatalError with ResultCode 9, and the item
                // is still updated and saved below.
                exeResult = new ExeResult
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result
                    {
                        ResultCode = 9,
                        ResultDescription = $"LogGuid = \"{logGuid}\" Not supported SessionTypeDTO!",
                    }
                };
            }

            // Both branches reach UpdateState and SaveTask, so the item is persisted whatever the
            // outcome, unless the handler throws, which propagates out of this method.
            UpdateState(item, exeResult);
            await SaveTask(item, LogType);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit EFinance.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State, item.DetailInfo);
        }

        private ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            // A fresh handler is built for each item with the current _sessionId and _params. The
            // Ezag download types also go to EZagUploadHandler, and only EBill receives the login
            // result.
            ISessionHandler sessionHandler = null;
            switch (type)
            {
                case SessionTypeDTO.EzagUploadGlaeubiger:
                case SessionTypeDTO.EzagUploadSchuldner:
                case SessionTypeDTO.EzagDowloadGlaeubiger:
                case SessionTypeDTO.EzagDownloadSchuldner:
                case SessionTypeDTO.EzagDowloadZwangsvollstreckung:
                    sessionHandler = new EZagUploadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, _params, type, _contract, _sessionId);
                    break;
                case SessionTypeDTO.CenterUpload:
                case SessionTypeDTO.RemaUpload:
                    sessionHandler = new PainUploadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, _params, type, _contract, _sessionId);
                    break;
                case SessionTypeDTO.CenterDownload:
                case SessionTypeDTO.CenterSaldo:
                case SessionTypeDTO.RemaDownload:
                case SessionTypeDTO.CenterDataCmd:
                case SessionTypeDTO.ParamPRqst:
                case SessionTypeDTO.ParamPEvaL:
                case SessionTypeDTO.ParamPTxD:
                case SessionTypeDTO.EpsConsultingSummary:
                case SessionTypeDTO.BillSplitterExport:
                    sessionHandler = new DefaultDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, _params, type, _contract, _sessionId);
                    break;
                case SessionTypeDTO.EBill:
                    sessionHandler = new EBillDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, _params, type, _contract, _sessionId, _loginResult);
                    break;
            }

            return sessionHandler;
        }
    }
}
