/*
 * Runs QuickLink bank jobs: SetData must run first, because it maps the language code and builds
 * the QuickLinkTasks object that holds the login state, the session cookies and the override
 * parameters. ExecLogin and ExecLogout delegate to that object. ExecuteBatchLogItem picks a
 * session handler from the item's session type, gives it the session cookies and parameters from
 * GetParams, runs it, and then updates and saves the item. CreateHttpRequest is a static helper
 * that the upload and download handlers use to build each HTTP request from the same
 * QuickLinkParams.
 */
using System;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink
{
    public class QuickLinkJob : JobBase
    {

        /// <summary>
        /// Created in SetData and replaced on each SetData call. Every other member that reads it
        /// needs SetData to have run first.
        /// </summary>
        private QuickLinkTasks _qlTasks;
        private QuickLinkContractDTO _contract;


        /// <summary>
        /// Callable only from derived types, and leaves _contract unset.
        /// </summary>
        protected QuickLinkJob(IHelperManager specificPlatform) : base(specificPlatform)
        {

        }



        public QuickLinkJob(IHelperManager specificPlatform, QuickLinkContractDTO contract) : base(specificPlatform)
        {
            _contract = contract;
        }

        public override ExecStateDTO UserInteractionRequired
        {
            get
            {
                return ExecStateDTO.WAITING_FOR_CUST_ASNWER;
            }
        }

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // StartedAt is always stamped. FinishedAt and DetailInfo are filled only when the
            // login status is not IspOk, so a successful login leaves the item open for the batch
            // item run.
            item.StartedAt = DateTime.Now;
            ExeResult result = new ExeResult();

            // On success, QuickLinkTasks keeps the session cookies and sets IsLoggedIn, which
            // IsLoginRequiredTask and the session handlers later read.
            result = await _qlTasks.ExecuteLogin(item);
            if (result.Status != ExeStatus.IspOk)
            {
                item.FinishedAt = DateTime.Now;
                item.DetailInfo = GetDetailInfo(result);
            }
            return result;
        }

        public override async Task ExecLogout()
        {
            // The logout sends the cookies kept from the last successful login.
            await _qlTasks.ExectuteLogout();
        }



        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // A null item is logged as fatal before the exception is thrown, so the failure shows
            // up in the job log as well as to the caller.
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in QuickLinkJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }

            // A fresh id for each item run, passed to the handler so its log entries can be
            // grouped.
            string logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "Entered QuickLinkJob.ExecuteBatchLogItem: BatchLogItemDTO.Type = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", item.Type, item.Id);

            // Stores the item in the base-class property, and the handler receives that same
            // object. State changes made here and by the handler therefore land on the item that
            // is saved below.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = System.DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.State_In_Progress;

            ExeResult result = new ExeResult();
            result.Status = ExeStatus.IspTerminate; //only as default

            result.Result.ResultCode = 99; //only as default
            result.Result.ResultDescription = string.Empty;

            // GetSessionHandler throws NotImplementedException for any session type it does not
            // list. That exception leaves this method before UpdateState and SaveTask, so the item
            // is not saved.
            ISessionHandler sessionHandler = GetSessionHandler(item.Type, item.Id, _qlTasks.SessionCookies);

            if (sessionHandler != null)
            {
                result = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);

                // Marking the session inactive needs two things: the handler must ask for it, and
                // the result code must be exactly 1. DownloadHandler always returns false for the
                // flag, so downloads never trigger it.
                if (sessionHandler.SetSessionInactive && result.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, "Not supported SessionTypeDTO!");
                result = new ExeResult()
                {
                    Status = ExeStatus.IspFatalError, Result = new Result()
                    { ResultCode = 99, ResultDescription = "Not supported SessionTypeDTO!" }
                };
            }
            // Runs after both branches, so the item is updated and saved whether the handler
            // succeeded or failed.
            UpdateState(item, result);
            await SaveTask(item, LogType);
            await ValnerelLogger.DebugTask(LogType, "Exit TORLEVEXJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"", item.State, item.DetailInfo);
        }



        /// <summary>
        /// Maps each supported session type to a new handler. Each case calls GetParams again,
        /// which reads the proxy settings afresh. The ISO handlers receive the batch log item id
        /// and the MT handlers do not. Both handler families share one class per family and differ
        /// only by the document type string, for example "camt053" against "camt054". Any other
        /// type throws.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type, Guid batchLogItemId, System.Net.CookieCollection cookieCollection)
        {
            ISessionHandler result = null;


            switch (type)
            {

                case (SessionTypeDTO.FILE_UPLOAD):
                    result = new Pain001Handler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        GetParams(),
                        _qlTasks.SessionCookies);
                    break;

                case (SessionTypeDTO.FILE_UPLOAD_DTA):
                    result = new DtaUploadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        GetParams(),
                        _qlTasks.SessionCookies);
                    break;

                case (SessionTypeDTO.MESSAGE_DOWNLOAD_053):
                    result = new IsoDownloadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        batchLogItemId,
                        GetParams(),
                        "camt053",
                        _qlTasks.SessionCookies,
                        _qlTasks.OverrideParams,
                        LanguageCode);
                    break;

                case (SessionTypeDTO.MESSAGE_DOWNLOAD_054):
                    result = new IsoDownloadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        batchLogItemId,
                        GetParams(),
                        "camt054",
                        _qlTasks.SessionCookies,
                        _qlTasks.OverrideParams,
                        LanguageCode);
                    break;

                case (SessionTypeDTO.MESSAGE_DOWNLOAD_940):
                    result = new MtDownloadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        GetParams(),
                        "mt940",
                        _qlTasks.SessionCookies,
                        _qlTasks.OverrideParams,
                        LanguageCode);
                    break;

                case (SessionTypeDTO.MESSAGE_DOWNLOAD_571):
                    result = new MtDownloadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        GetParams(),
                        "mt571",
                        _qlTasks.SessionCookies,
                        _qlTasks.OverrideParams,
                        LanguageCode);
                    break;

                        

                case (SessionTypeDTO.MESSAGE_DOWNLOAD_ESR):
                    result = new IsoDownloadHandler(
                        ValnerelIntraService,
                        SpecificPlatform,
                        ValnerelLogger,
                        LogType,
                        BatchLogDto,
                        batchLogItemId,
                        GetParams(),
                        "besr",
                        _qlTasks.SessionCookies,
                        _qlTasks.OverrideParams,
                        LanguageCode);
                    break;

                default:
                    {
                        throw new NotImplementedException("Unsupported file type");
                    }

            }
            return result;
        }

        public override Task<bool> IsLoginRequiredTask()
        {
            // Completes at once with no async work. A login is required until QuickLinkTasks has
            // had a successful login.
            return System.Threading.Tasks.Task.FromResult<bool>(!_qlTasks.IsLoggedIn);
        }

        internal override string GetSwCode()
        {
            return string.Empty;
        }

        internal override string GetSwVersion()
        {
            return string.Empty;
        }

        /// <summary>
        /// Calls the base SetData first, then maps the language code by its first character,
        /// case-sensitively. For example, "en" gives "en", "de" gives "de", "it" or "E" gives "fr",
        /// and a null or empty code gives "de". The mapped code is passed into the new
        /// QuickLinkTasks, which replaces any earlier instance together with its login state.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            var logGuid = Guid.NewGuid().ToString();
            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);

            if (!String.IsNullOrEmpty(languageCode))
            {
                switch (languageCode.Substring(0, 1))
                {
                    case "e": LanguageCode = "en"; break;
                    case "d": LanguageCode = "de"; break;
                    default: LanguageCode = "fr"; break;
                }
            }
            else
                LanguageCode = "de";

            _qlTasks = new QuickLinkTasks(valnerelLogger, logType, valnerelIntraService, _contract, batchLogDto, SpecificPlatform, LanguageCode);
        }

        /// <summary>
        /// Builds one request description from the parameters. The encoding is looked up by name,
        /// and Encoding.GetEncoding throws for an unknown name. That single encoding is used both
        /// to send and to read. A null or empty url falls back to paramsSellaza.Url.
        /// </summary>
        public static XHelper.ServiceContracts.Data.XHttpWebRequestPar CreateHttpRequest(XHelper.ServiceContracts.Data.HttpMethod method, String url, int? timeout, string httpBody, QuickLinkParams paramsSellaza)
        {
            System.Text.Encoding reqAndRespEncoding = System.Text.Encoding.GetEncoding(paramsSellaza.Encoding);

            // Proxy credentials are built only when a proxy address is set. Otherwise they stay
            // null, even if a proxy user and password exist.
            XHelper.ServiceContracts.Data.XHttpWebRequestPar result = new XHelper.ServiceContracts.Data.XHttpWebRequestPar()
            {
                Method = method,
                Url = String.IsNullOrEmpty(url) ? paramsSellaza.Url : url,
                ProxyUrl = paramsSellaza.HttpProxy,
                ProxyCredentials = !string.IsNullOrEmpty(paramsSellaza.HttpProxy) ? new System.Net.NetworkCredential(paramsSellaza.HttpProxyUser, paramsSellaza.HttpProxyPassword) : null,
                Timeout = timeout,
                UserAgent = paramsSellaza.UserAgent,
                ContentType = paramsSellaza.ContentType,
                RequestEncoding = reqAndRespEncoding,
                ResponseEncoding = reqAndRespEncoding,
                Message = httpBody,
                Accept = paramsSellaza.Accept,
                AcceptLanguage = paramsSellaza.AcceptLanguage
            };
            return result;
        }


        public QuickLinkParams GetParams()
        {

            // The contract's BankId must be an integer string, because int.Parse throws on
            // anything else, such as an empty or null id.
            QuickLinkParams parameters = new QuickLinkParams(int.Parse(_contract.Contract.BankId));

            // An override FQDN replaces the default URL only when the override parameters were
            // initialized and the FQDN is non-empty.
            if (_qlTasks.OverrideParams.Initialized)
            {
                if (!String.IsNullOrEmpty(_qlTasks.OverrideParams.Fqdn))
                {
                    parameters.Url = _qlTasks.OverrideParams.Fqdn;
                }
            }



            ProxySettings proxySettings = new ProxySettings(SpecificPlatform);

            // Proxy address and credentials come from the platform's proxy settings, and only when
            // those are initialized. Otherwise the parameters keep their own values.
            if (proxySettings.IsInitialized)
            {
                parameters.HttpProxy = proxySettings.GetFullProxyIp();
                parameters.HttpProxyUser = proxySettings.ProxyUser;
                parameters.HttpProxyPassword = proxySettings.ProxyPassword;
            }

            return parameters;
        }

       
    }

}
