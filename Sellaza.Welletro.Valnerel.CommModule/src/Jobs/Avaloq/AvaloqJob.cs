/*
 * Runs Avaloq batch items for one contract. It logs in with the contract's number and password,
 * sends each batch log item to an upload or download task by session type, and then records and
 * saves the outcome. SetData must run first, because it builds the AvaloqTasks instance that
 * login, logout, execution and the login check all delegate to. The job keeps the current item in
 * BatchLogItemDto, and that item's parameter XML also supplies the software code and version.
 * CreateHttpRequest is a static helper that turns AvaloqParams into an HTTP request description.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;


namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq
{   
    public class AvaloqJob : JobBase
    {
        /// <summary>
        /// Contract whose number and password ExecLogin sends, and which is also handed to
        /// AvaloqTasks; it stays null when the single-argument constructor is used.
        /// </summary>
        private readonly AvaloqContractDTO _contract;
        /// <summary>
        /// Created in SetData; every login, logout, item execution and login check goes through it,
        /// so those calls need SetData to have run first.
        /// </summary>
        private AvaloqTasks _avaloqTasks;
        private string _vendorApp;
        private string _vendorVersion;

        /// <summary>
        /// Holds, as ints, the same twelve session types that the switch in ExecuteBatchLogItem
        /// dispatches; any other type falls to that switch's default branch.
        /// </summary>
        private List<int> _allowedSessions = new List<int> { (int)SessionTypeDTO.SEPA_UPLOAD,
                                                            (int)SessionTypeDTO.E_BILLING_SEPA_UPLOAD,
                                                            (int)SessionTypeDTO.E_BILLING_SINGLE_FILE_UPLOAD,
                                                            (int)SessionTypeDTO.BOSS_UPLOAD,
                                                            (int)SessionTypeDTO.SEPA_DOWNLOAD_MULTI_FILES,
                                                            (int)SessionTypeDTO.SEPA_DOWNLOAD_SINGLE_FILE,
                                                            (int)SessionTypeDTO.E_BILLING_MULTI_BRUTE_PDF_FILE_DOWNLOAD,
                                                            (int)SessionTypeDTO.E_BILLING_MULTI_M_FILE_DOWNLOAD,
                                                            (int)SessionTypeDTO.E_BILLING_MULTI_TXT_FILE_DOWNLOAD,
                                                            (int)SessionTypeDTO.E_BILLING_SEPA_DOWNLOAD_SINGLE_FILE,
                                                            (int)SessionTypeDTO.E_BILLING_SINGLE_PAIN002_FILE_DOWNLOAD,
                                                            (int)SessionTypeDTO.BOSS_DOWNLOAD
        };

        public AvaloqJob(IHelperManager helperManager, AvaloqContractDTO contract) : base(helperManager)
        {
            _contract = contract;
        }

        /// <summary>
        /// Leaves _contract null, so ExecLogin, which reads _contract.Contract.Number, needs an
        /// instance built with the other constructor.
        /// </summary>
        public AvaloqJob(IHelperManager specificPlatform) : base(specificPlatform)
        {
        }

        /// <summary>
        /// Tells callers that, for this job, user interaction means SignVerificationRequired.
        /// </summary>
        public override
            ExecStateDTO
            UserInteractionRequired { get { return ExecStateDTO.SignVerificationRequired; } }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto,
            string languageCode, LogType logType)
        {
            // The base call comes first; the two calls after it read BatchLogItemDto.Parameter, so
            // that must already hold the item's parameter XML when they run.
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode,
                logType);
            _vendorApp = GetSwCode();
            _vendorVersion = GetSwVersion();
            // Builds the task helper with the same logger, log type, service, batch log and
            // language this job was given, plus the platform's AvaloqManager and the contract.
            _avaloqTasks = new AvaloqTasks(valnerelLogger, logType, SpecificPlatform.AvaloqManager, valnerelIntraService, _contract, batchLog, SpecificPlatform, languageCode);
        }


        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // The contract number is sent as the user name and the contract's password as the
            // password.
            LoginRequest loginRequest = new LoginRequest
            {
                username = _contract.Contract.Number,
                password = _contract.Password,
            };
            ExeResult logIn = await _avaloqTasks.LoginTask(loginRequest, item);
            // Only a failed login stamps the item with a finish time and detail info; a successful
            // one leaves the item unchanged, and the result is returned in both cases.
            if (logIn.Status != ExeStatus.Success)
            {
                item.FinishedAt = DateTime.Now;
                item.DetailInfo = GetDetailInfo(logIn);
            }
            return logIn;

        }

        public override async Task ExecLogout()
        {
            await _avaloqTasks.Logout();
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // A null item is logged as fatal before the ArgumentNullException is thrown, so the
            // failure also reaches the Valnerel log.
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            await ValnerelLogger.DebugTask(LogType, "Entered AvaloqJob.ExecuteBatchLogItem: BatchLogItemDTO.Type = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", item.Type, item.Id);

            // Stores the item as the job's current one and marks it started and in progress before
            // any transfer runs.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.InProgress;

            ExeResult result;

            // Uploads also get LanguageCode, while downloads get only the contract detail and the
            // item. An exception from either task leaves the method before UpdateState or SaveTask
            // runs.
            switch (item.Type)
            {
                case SessionTypeDTO.SEPA_UPLOAD:
                case SessionTypeDTO.E_BILLING_SEPA_UPLOAD:
                case SessionTypeDTO.E_BILLING_SINGLE_FILE_UPLOAD:
                case SessionTypeDTO.BOSS_UPLOAD:
                    result = await _avaloqTasks.UploadFileTask(ContractDetailDto, item, LanguageCode);
                    break;
                case SessionTypeDTO.SEPA_DOWNLOAD_MULTI_FILES:
                case SessionTypeDTO.SEPA_DOWNLOAD_SINGLE_FILE:
                case SessionTypeDTO.E_BILLING_MULTI_BRUTE_PDF_FILE_DOWNLOAD:
                case SessionTypeDTO.BOSS_DOWNLOAD:
                case SessionTypeDTO.E_BILLING_MULTI_M_FILE_DOWNLOAD:
                case SessionTypeDTO.E_BILLING_MULTI_TXT_FILE_DOWNLOAD:
                case SessionTypeDTO.E_BILLING_SEPA_DOWNLOAD_SINGLE_FILE:
                case SessionTypeDTO.E_BILLING_SINGLE_PAIN002_FILE_DOWNLOAD:
                    result = await _avaloqTasks.DownloadFileTask(ContractDetailDto, item);
                    break;
                default:
                    await ValnerelLogger.FatalTask(LogType, "Not supported SessionTypeDTO!");
                    // An unknown type throws nothing; it produces an IspFatalError result with
                    // ResultCode 9, which is then recorded like any other outcome.
                    result = new ExeResult { Status = ExeStatus.IspFatalError, Result = new Result { ResultCode = 9 } };
                    break;                    
            }
            // State is updated from the result before saving, so the saved item carries this run's
            // outcome.
            UpdateState(item, result);
            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType, "Exit ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"", item.State, item.DetailInfo);
        }

        /// <summary>
        /// Returns the negation of the tasks' LoggedIn value.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {
            return !await _avaloqTasks.LoggedIn();
        }

        internal override string GetSwCode()
        {
            // Falls back to "MELBETRA VALNEREL" when the parameter XML has no avaloqswcode value
            // attribute.
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter, "avaloqswcode", "value", "MELBETRA VALNEREL");
        }

        internal override string GetSwVersion()
        {
            // Works like GetSwCode on the avaloqswversion attribute, and falls back to
            // Constants.SoftwareVersion when that attribute is missing.
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter, "avaloqswversion", "value", Constants.SoftwareVersion);
        }

        /// <summary>
        /// Request and response use the same encoding, named by avaloqParams.Encoding;
        /// Encoding.GetEncoding throws for an unknown name.
        /// </summary>
        public static XHttpWebRequestPar CreateHttpRequest(HttpMethod method, string url, int? timeout = null, string payload = null, AvaloqParams avaloqParams = null)
        {
            // avaloqParams defaults to null but is read here first, so callers must always pass
            // it.
            var encoding = System.Text.Encoding.GetEncoding(avaloqParams.Encoding);
            // The same method, url, timeout and payload are copied as given; a null timeout or
            // payload is passed through unchanged.
            return new XHttpWebRequestPar
            {
                Method = method,
                Url = url,
                ProxyUrl = avaloqParams.HttpProxy,
                ProxyCredentials = !string.IsNullOrEmpty(avaloqParams.HttpProxy) ? new System.Net.NetworkCredential(avaloqParams.HttpProxyUser, avaloqParams.HttpProxyPassword) : null,
                Timeout = timeout,
                UserAgent = avaloqParams.UserAgent,
                ContentType = avaloqParams.ContentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = payload,
                Accept = avaloqParams.Accept,
                Headers = avaloqParams.Headers
            };
        }

    }
}
