/*
 * Runs one contract's DirectNet work as a job, handing each protocol call to a Dxi instance.
 * SetData must run first, because it fills the base state, reads the software code and version,
 * and builds the Dxi that every later call uses. A successful login saves the allowed session
 * numbers and marks the contract as initialized. Each batch item is then routed by session type to
 * an upload or execute call. Certain result codes deactivate that session type, and the outcome is
 * stored through UpdateState and SaveTask.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using static Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using Constants = Sellaza.Welletro.Valnerel.CommModule.Common.Constants;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    public class DirectNetJob : JobBase
    {
        private readonly IHelperManager _helperManager;
        private readonly DirectNetContractDTO _contract;
        /// <summary>
        /// Stays null until SetData runs, and the login, logout, login-check and item methods all
        /// dereference it.
        /// </summary>
        private Dxi _dxi;
        private string _vendorApp;
        private string _vendorVersion;
        /// <summary>
        /// These session numbers are passed to SaveSessions after every successful login.
        /// </summary>
        private List<int> _allowedSessions = new List<int> { 100, 111, 130, 200, 201, 221 };

        public DirectNetJob(IHelperManager helperManager, DirectNetContractDTO contract) : base(helperManager)
        {
            _helperManager = helperManager;
            _contract = contract;
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto,
										   string languageCode, LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);

            // Runs after the base call, since both values are read from BatchLogItemDto.Parameter,
            // and the Dxi built below receives them.
            _vendorApp = GetSwCode();
            _vendorVersion = GetSwVersion();

            _dxi = new Dxi(_helperManager, LanguageCode, _vendorApp, _vendorVersion, valnerelIntraService, valnerelLogger, batchLog, _contract, logType);
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            return await _dxi.IsLoginRequiredTask();
        }

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // This GUID is used only to tag the session saving that follows a successful login.
            string logGuid = Guid.NewGuid().ToString();

            // Stores the item before logging in, so base members used later work on this item.
            BatchLogItemDto = item;

            LoginRequest request = new LoginRequest
            {
                BatchLogItem = item,
                UserId = _contract.Contract.Number,
                Password = _contract.Password,
                RequestCode = -1
            };

            ExeResult result = await _dxi.LoginTask(request);
            // Only an Ok status saves sessions and the init state; any other result is logged and
            // returned as it is.
            if (result.Status == ExeStatus.Ok)
            {
                await SavePossibleSessions(logGuid);
            }

            await ValnerelLogger.DebugTask(LogType, "Exit DirectNetJob.ExecLogin: {0}", result);
            return result;
        }

        public override async Task ExecLogout()
        {
            await _dxi.LogoutTask();
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            // This GUID appears only in the log line for an unsupported session type.
            string logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "Entered ExecuteBatchLogItem: BatchLogDTO.Id = \"{0}\" BatchLogItemDTO.Id = \"{1}\" BatchLogItemDTO.Type = \"{2}\"", BatchLogDto.Id, item.Id, item.Type);

            // The item's start time and Running state are set here, and UpdateState below later
            // overwrites the state with the final outcome.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Running;

            ExeResult result;

            switch (item.Type)
            {
                // These three types are file uploads, and their result is passed on without
                // checking any result code.
                case SessionTypeDTO.DirectNetInitVM:
                case SessionTypeDTO.DirectNetSsimm:
                case SessionTypeDTO.DirectNetSpinst:
                    result = await _dxi.UploadFileTask(ContractDetailDto, item);
                    break;
                case SessionTypeDTO.DirectNetFsl:
                    result = await _dxi.ExecuteTask(ContractDetailDto, item);
                    // For Fsl, result code 122 deactivates the Fsl session type, and the item is
                    // still stored below.
                    if (result.Result.ResultCode == 122)
                    {
                        await SetSessionInactive(item.Type);
                    }

                    break;
                case SessionTypeDTO.DirectNetFul:
                    result = await _dxi.ExecuteTask(ContractDetailDto, item);
                    // For Ful, the code is 101; a Fus result never deactivates its session.
                    if (result.Result.ResultCode == 101)
                    {
                        await SetSessionInactive(item.Type);
                    }

                    break;
                case SessionTypeDTO.DirectNetFus:
                    result = await _dxi.ExecuteTask(ContractDetailDto, item);
                    break;
                // An unknown type throws nothing: it becomes an IspFatalError with result code 9,
                // which is stored like any other result.
                default:
                    await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
                    result = new ExeResult
                    {
                        Status = ExeStatus.IspFatalError,
                        Result =  new Result
                        {
                            ResultCode = 9
                        }
                    };
                    break;
            }

            // The state is updated before SaveTask, so the stored item carries the final outcome.
            UpdateState(item, result);
            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType, "Exit ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"", item.State, item.DetailInfo);
        }

        /// <summary>
        /// This job always reports that user interaction is needed.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.NeedsUserInteraction;

        internal override string GetSwCode()
        {
            // The last argument is what GetAttributeValue receives when the directnetswcode
            // attribute is read from the item parameter.
            return GetAttributeValue(BatchLogItemDto.Parameter, "directnetswcode", "value", "rO0ABXQABFNXT1g=");
        }

        internal override string GetSwVersion()
        {
            return GetAttributeValue(BatchLogItemDto.Parameter, "directnetswversion", "value", Constants.SoftwareVersion);
        }

        /// <summary>
        /// Sessions are saved first; the contract is saved only when its InitState is not yet Ok,
        /// so repeated logins do not save it again.
        /// </summary>
        private async Task SavePossibleSessions(string logGuid)
        {
            await SaveSessions(_allowedSessions, logGuid, LogType);

            if (_contract.Contract.InitState != InitStateDTO.Ok)
            {
                await ValnerelLogger.DebugTask(LogType, "InitState = \"{0}\" Change into InitStateDTO.Ok - Call ValnerelIntraService.SaveContract", _contract.Contract.InitState);
                _contract.Contract.InitState = InitStateDTO.Ok;
                await ValnerelIntraService.SaveContract(_contract);
            }
        }
    }
}
