/*
 * Runs one Mbsip batch job by passing each step to a MbsipTasks instance and logging every step
 * twice, once to the batch log and once to the application log. SetData must run first: it keeps
 * the logger, runs the base setup and then builds the MbsipTasks object from the base's
 * SpecificPlatform. ExecLogin, ExecuteBatchLogItem, IsLoginRequiredTask and ExecLogout all rely on
 * that object and on the stored logger. ExecuteBatchLogItem chooses an operation by item type,
 * stamps start and finish times on the item, and passes the result to UpdateState and SaveTask.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip
{
    /// <summary>
    /// Job for the Mbsip interface that sends each batch log item to the matching MbsipTasks
    /// operation.
    /// </summary>
    public class MbsipJob: JobBase
    {
        private readonly IHelperManager _helperManager;
        /// <summary>
        /// Supplies the Contract value passed to every Mbsip operation and the UserId written to
        /// the SetData log message.
        /// </summary>
        private readonly MbsipContractDTO _contract;
        /// <summary>
        /// Null until SetData runs, so every method that calls it throws NullReferenceException if
        /// SetData has not been called.
        /// </summary>
        private MbsipTasks _MbsipTasks;
        private List<int> _allowedSessions = new List<int> { 200, 201, 130, 128, 247, 243};
        private string _vendorApp;
        private string _vendorVersion;
        /// <summary>
        /// Set in SetData and used for the Info log entries, while ExecuteBatchLogItem writes its
        /// Fatal and Debug entries through the base ValnerelLogger property.
        /// </summary>
        private IValnerelLogManager _valnerelLogger;


        /// <summary>
        /// Only stores its arguments; the task object is built later in SetData, once the batch
        /// data is known.
        /// </summary>
        public MbsipJob(IHelperManager helperManager, MbsipContractDTO contract)
            : base(helperManager)
        {
            _helperManager = helperManager;
            _contract = contract;
        }

        /// <summary>
        /// base.SetData must run before MbsipTasks is built, because SpecificPlatform is passed to
        /// MbsipTasks.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            _valnerelLogger = valnerelLogger;
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);

            _vendorApp = GetSwCode();
            _vendorVersion = GetSwVersion();

            // Each call to SetData replaces any earlier MbsipTasks instance with a new one built
            // from that call's arguments.
            _MbsipTasks = new MbsipTasks(valnerelLogger, logType, valnerelIntraService, _contract, batchLog, SpecificPlatform, languageCode, contractDetailDto);

            // The same message goes to both log types, so the contract user shows up in the batch
            // log as well as the application log.
            var setDataMessage = "Method MbsipJob.SetData;  MbsipContractDTO.UserID: " + _contract.UserId;
            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, setDataMessage);
            await _valnerelLogger.InfoTask(LogType.Application, setDataMessage);
        }

        public override ExecStateDTO UserInteractionRequired
        {
            // Always Orange, so this job is always treated as needing user interaction.
            get { return ExecStateDTO.Orange; }
        }

        /// <summary>
        /// The item is used only for its BatchLogId in the log messages, and the status from
        /// LoginTask is returned unchanged.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            var enterMessage = "Method MbsipJob.ExecLogin-Enter; " + "; BatchLogItemDTO.BatchLogId " + item.BatchLogId;
            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, enterMessage);
            await _valnerelLogger.InfoTask(LogType.Application, enterMessage);

            // Login is started with a null argument.
            var status = await _MbsipTasks.LoginTask(null);

            var exitMessage = "Method MbsipJob.ExecLogin-Exit; " + "; BatchLogItemDTO.BatchLogId " + item.BatchLogId;
            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, exitMessage);
            await _valnerelLogger.InfoTask(LogType.Application, exitMessage);
            return status;
        }

        /// <summary>
        /// Logs first and then delegates to MbsipTasks; nothing is returned or checked.
        /// </summary>
        public override async Task ExecLogout()
        {
            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, "Method MbsipJob.ExecLogout ");
            await _valnerelLogger.InfoTask(LogType.Application, "Method MbsipJob.ExecLogout ");
            await _MbsipTasks.Logout();
        }

        /// <summary>
        /// Item type decides the operation; Swx5 and Swx128 share the pain upload/download path.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // The null-conditional access lets the entry message be logged before the null check
            // below runs.
            var enterMessage = "Method MbsipJob.ExecuteBatchLogItem " + "; BatchLogItemDTO.Id: " + item?.Id + "; BatchLogItemDTO.Type: " + item?.Type;
            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, enterMessage);
            await _valnerelLogger.InfoTask(LogType.Application, enterMessage);

            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                // A null item is logged as fatal and rethrown; the catch block below is not
                // reached for it.
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }
            try
            {

                // BatchLogItemDto and item now point to the same object, so the times and state
                // set through BatchLogItemDto are the values that UpdateState and SaveTask see on
                // item.
                BatchLogItemDto = item;
                // The start time uses local time, as does FinishedAt.
                BatchLogItemDto.StartedAt = DateTime.Now;

                // The item is marked Open before the operation runs, and UpdateState then receives
                // the operation's result.
                BatchLogItemDto.State = ItemExecStateDTO.Open;

                ExeResult result;
                switch (item.Type)
                {
                    case SessionTypeDTO.Swx127:
                        result = await _MbsipTasks.GetMt940(_contract.Contract, item);
                        break;

                    case SessionTypeDTO.Swx150:
                        result = await _MbsipTasks.GetCamt052(_contract.Contract, item);
                        break;
                     
                    case SessionTypeDTO.Swx148:
                        result = await _MbsipTasks.GetCamt053(_contract.Contract, item);
                        break;

                    case SessionTypeDTO.Swx5:
                    case SessionTypeDTO.Swx128:
                        result = await _MbsipTasks.UploadDownlaodPain0001OrPain008(_contract.Contract, item);
                        break;

                    default:
                        await ValnerelLogger.FatalTask(LogType, "Not supported SessionTypeDTO!");
                        // Unsupported types get result code 9 and IspFatalError, and are still
                        // saved through UpdateState and SaveTask.
                        result = new ExeResult { Status = ExeStatus.IspFatalError, Result = new Contracts.BankProtocols.Result { ResultCode = 9 } };
                        break;
                }

                // FinishedAt is set before UpdateState and SaveTask, so the saved item holds both
                // times.
                BatchLogItemDto.FinishedAt = DateTime.Now;
                UpdateState(item, result);
                await SaveTask(item, LogType);
            }
            catch (Exception ex)
            {
                // If an operation, UpdateState or SaveTask throws, the error is logged to both
                // logs and rethrown with its original stack, so any step after the failing one
                // does not run.
                await ValnerelLogger.FatalTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.FatalTask(LogType.Application, ex.ToString());
                throw;
            }


            // Runs only when no exception occurred, and shows the state and detail info left by
            // UpdateState.
            await ValnerelLogger.DebugTask(LogType, "Exit ExecuteBatchLogItem: BatchLogItemDTO.State = \"{0}\" BatchLogItemDTO.DetailInfo = \"{1}\"", item.State, item.DetailInfo);
        }

        /// <summary>
        /// Logs the call and then returns whatever MbsipTasks decides.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {

            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, "Method MbsipJob.IsLoginRequiredTask");
            await _valnerelLogger.InfoTask(LogType.Application, "Method MbsipJob.IsLoginRequiredTask");
            
            return await _MbsipTasks.IsLoginRequiredTask();
        }


        /// <summary>
        /// Returns null, so _vendorApp is always null.
        /// </summary>
        internal override string GetSwCode()
        {
            return null;
        }

        /// <summary>
        /// Returns null, so SetData leaves _vendorVersion null.
        /// </summary>
        internal override string GetSwVersion()
        {
            return null;
        }
        

        private async Task SavePossibleSessions(string logGuid)
        {

            await _valnerelLogger.InfoTask(LogType.LogByBatchLogId, "Method MbsipJob.SavePossibleSessions");
            await _valnerelLogger.InfoTask(LogType.Application, "Method MbsipJob.SavePossibleSessions");
         
        }
        
    }
}
