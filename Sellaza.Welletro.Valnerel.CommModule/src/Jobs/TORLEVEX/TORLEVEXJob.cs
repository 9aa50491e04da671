/*
 * Runs one bank job from login through each batch item. SetData resolves a two-letter language and
 * builds the TORLEVEXTasks helper. ExecLogin and ExecLogout go through that helper.
 * ExecuteBatchLogItem picks a session handler by item type and hands it the helper's session
 * cookies, base URL and dialog or override settings. The item is marked running before the handler
 * runs, and its state is updated and saved afterwards. CreateHttpRequest is the shared builder the
 * handlers use to turn a TORLEVEXParams into an outgoing request.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Threading.Tasks;
using System.Net;
using XHelper.ServiceContracts.Data;
using System.Text;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX
{
    /// <summary>
    /// Job for the bank's online service; SetData must run before login or any batch item, since it
    /// creates the TORLEVEXTasks instance every other member depends on.
    /// </summary>
    public class TORLEVEXJob : JobBase
    {
        /// <summary>
        /// Contract that supplies the login number and password and is passed to the helper; only
        /// the two-argument constructor sets it.
        /// </summary>
        private TORLEVEXContractDTO _contract;
        /// <summary>
        /// Created in SetData; holds the login state, session cookies, base URL, dialog manager and
        /// override parameters that the other members read.
        /// </summary>
        private TORLEVEXTasks _torlevexTasks;

        public TORLEVEXJob(IHelperManager specificPlatform)
          : base(specificPlatform)
        {
        }

        public TORLEVEXJob(IHelperManager specificPlatform, TORLEVEXContractDTO contract)
          : base(specificPlatform)
        {
            this._contract = contract;
        }

        /// <summary>
        /// Always reports RUNNING, whatever the job is actually doing.
        /// </summary>
        public override DataContracts.ExecStateDTO UserInteractionRequired
        {
            get
            {
                return DataContracts.ExecStateDTO.RUNNING;
            }
        }

        /// <summary>
        /// Stored contract number and password are passed as-is; if either is empty, TORLEVEXTasks asks
        /// the user for both before logging in.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // Either field may be empty here; in that case the helper prompts the user and
            // overwrites both before any login call.
            LoginRequest request = new LoginRequest()
            {
                username = _contract.Contract.Number,
                password = _contract.Password,
            };

            ExeResult exeResult = await _torlevexTasks.LoginTask(request, item);
            // Only a result other than IspContinue closes the item here with a finish time and
            // detail text; on IspContinue the item is left open.
            if (exeResult.Status != ExeStatus.IspContinue)
            {
                item.FinishedAt = new DateTime?(DateTime.Now);
                item.DetailInfo = JobBase.GetDetailInfo(exeResult);
            }
            return exeResult;
        }
        public override async Task ExecLogout()
        {
            await this._torlevexTasks.LogoutTask();
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in TORLEVEXJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            // Fresh identifier for this run, passed on to the session handler.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "Entered TORLEVEXJob.ExecuteBatchLogItem: BatchLogItemDTO.Type = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", new object[2]
            {
                item.Type,
                item.Id
            });
            // The item becomes the job's current item and is stamped as started and running before
            // the handler runs.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = new DateTime?(DateTime.Now);
            BatchLogItemDto.State = DataContracts.ItemExecStateDTO.RUNNING;
            // Default failure result with code 99; both branches below replace it.
            ExeResult exeResult = new ExeResult();
            exeResult.Status = ExeStatus.IspTerminate;
            exeResult.Result.ResultCode = 99;
            exeResult.Result.ResultDescription = String.Empty;

            // Handlers authenticate with the cookies captured by the last successful login; an
            // unsupported item type throws NotImplementedException inside GetSessionHandler.
            ISessionHandler sessionHandler = GetSessionHandler(item.Type, _torlevexTasks.SessionCoookies);
            if (sessionHandler != null)
            {
                exeResult = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);
                // The session type is marked inactive only when the handler asks for it and the
                // result code is 1; UploadHandler never asks.
                if (sessionHandler.SetSessionInactive && exeResult.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, "Not supported SessionTypeDTO!");
                exeResult = new ExeResult()
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result()
                    {
                        ResultCode = 99,
                        ResultDescription = "Not supported SessionTypeDTO!"
                    }
                };
            }
            // State is derived from the result and saved after either branch, so a failed item is
            // persisted too.
            UpdateState(item, exeResult);
            await SaveTask(item, LogType);
            await ValnerelLogger.DebugTask(LogType, "Exit TORLEVEXJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"", new object[2]
            {
                item.State,
                item.DetailInfo
            });
        }

        /// <summary>
        /// Maps an item type to its handler: PAIN1 gets an upload handler with the helper's dialog
        /// manager, the statement types get a download handler named by the format string passed
        /// in, and any other type throws. Every handler receives a fresh TORLEVEXParams from
        /// GetParams and the helper's base URL.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type, System.Net.CookieCollection cookies)
        {
            ISessionHandler sessionHandler = null;
            switch (type)
            {
                case SessionTypeDTO.PAIN1:
                    sessionHandler = new UploadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), _torlevexTasks.RootDialogManager, _torlevexTasks.BaseUrl);
                    ((UploadHandler)sessionHandler).AuthCookies = cookies;
                    break;
                case SessionTypeDTO.CAMT53:
                    sessionHandler = new DownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), "camt053", _torlevexTasks.DebugParameters, _torlevexTasks.BaseUrl);
                    break;
                case SessionTypeDTO.CAMT54:
                    sessionHandler = new DownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), "camt054", _torlevexTasks.DebugParameters, _torlevexTasks.BaseUrl);
                    break;
                case SessionTypeDTO.MT940:
                    sessionHandler = new DownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), "mt940", _torlevexTasks.DebugParameters, _torlevexTasks.BaseUrl);
                    break;
                case SessionTypeDTO.MT571:
                    sessionHandler = new DownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), "mt571", _torlevexTasks.DebugParameters, _torlevexTasks.BaseUrl);
                    break;
                case SessionTypeDTO.CAMT52:
                    // CAMT52 items are requested under the name receiptDocuments rather than a
                    // camt052 name.
                    sessionHandler = new DownloadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, BatchLogDto, GetParams(), "receiptDocuments", _torlevexTasks.DebugParameters, _torlevexTasks.BaseUrl);
                    break;
                default:
                    throw (new NotImplementedException("Unsupported file type in TORLEVEX"));
            }
            // Download handlers get their cookies here; the upload handler already received them
            // in its own case.
            DownloadHandler loadHandler = sessionHandler as DownloadHandler;
            if (loadHandler != null)
            {
                loadHandler.AuthCookies = cookies;
            }
            return sessionHandler;
        }

        /// <summary>
        /// Login is required whenever the helper has no successful login recorded, including after
        /// a logout.
        /// </summary>
        public override Task<bool> IsLoginRequiredTask()
        {
            return Task.FromResult<bool>(!this._torlevexTasks.LoggedIn);
        }

        /// <summary>
        /// Software code and version are both reported as empty strings.
        /// </summary>
        internal override string GetSwCode()
        {
            return string.Empty;
        }

        internal override string GetSwVersion()
        {
            return string.Empty;
        }
        /// <summary>
        /// Order matters: the base job is set up first, then the language, then the helper, which
        /// receives the resolved two-letter language rather than the raw code.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            string logGuid = Guid.NewGuid().ToString();
            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);
            if (!string.IsNullOrEmpty(languageCode))
            {

                // Only the first character counts and the match is case-sensitive: "english" gives
                // "en" and "de-CH" gives "de", while "it" or "En" fall through to "fr".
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


            // Uses SpecificPlatform from the base job and the contract from the two-argument
            // constructor.
            this._torlevexTasks = new TORLEVEXTasks(valnerelLogger, logType, valnerelIntraService, this._contract, batchLogDto, SpecificPlatform, LanguageCode);
        }
        /// <summary>
        /// Builds a request from the given parameters, looking up one encoding by name from
        /// paramsSellaza.Encoding and using it for both request and response. Callers may change
        /// fields such as ContentType or Cookies afterwards.
        /// </summary>
        public static XHttpWebRequestPar CreateHttpRequest(HttpMethod method, string url, int? timeout, string httpBody, TORLEVEXParams paramsSellaza)
        {
            Encoding encoding = Encoding.GetEncoding(paramsSellaza.Encoding);
            return new XHttpWebRequestPar()
            {
                Method = method,
                Url = url,
                ProxyUrl = paramsSellaza.HttpProxy,
                Timeout = timeout,
                UserAgent = paramsSellaza.UserAgent,
                ContentType = paramsSellaza.ContentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = httpBody,
                Accept = paramsSellaza.Accept,
                AcceptLanguage = paramsSellaza.AcceptLanguage,
                Headers = paramsSellaza.Headers
            };
        }

        /// <summary>
        /// Returns a new default parameter set on each call, so no two handlers share one instance.
        /// </summary>
        public TORLEVEXParams GetParams()
        {
            return new TORLEVEXParams();
        }

    }
}
