/*
 * Handles the initial session step without doing any work: ExecuteTask always returns a completed
 * result with status IspContinue and code 0. It inherits the shared dependencies from BaseService
 * but uses none of them.
 */
using System.Threading.Tasks;
using XHelper.ServiceContracts;

using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    public class InitHandler : BaseService, ISessionHandler
    {
        public InitHandler(IValnerelIntraService valnerelIntraService,
                           IHelperManager specificPlatform,
                           IValnerelLogManager valnerelLogger,
                           LogType logType)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
        }
        /// <summary>
        /// Returns a completed task without calling ValnerelIntra or logging; all three arguments are
        /// unused.
        /// </summary>
        public Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The nested initializer sets ResultCode on the Result object that ExeResult already
            // holds rather than creating a new one.
            return Task.FromResult(new ExeResult()
            {
                Status = ExeStatus.IspContinue,
                Result = { ResultCode = 0 }
            });
        }

        /// <summary>
        /// Always false, so this handler never requests that the session be set inactive.
        /// </summary>
        public bool SetSessionInactive
        {
            get { return false; }
        }

        /// <summary>
        /// Plain auto-property; nothing in this class reads or writes it.
        /// </summary>
        public string TransactionId { get; set; }
    }
}
