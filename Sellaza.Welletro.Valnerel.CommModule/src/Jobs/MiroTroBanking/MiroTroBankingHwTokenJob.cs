/*
 * Hardware-token variant of the MiroTroBanking job. It keeps the contract passed to its
 * constructor and inherits SetData, the per-bank parameter building and the session dispatch of
 * ExecuteBatchLogItem from the base class unchanged. Like the eMatrix job, it reports
 * NeedActivation as its user-interaction state.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking
{
    public class MiroTroBankingHwTokenJob : MiroTroBankingBaseJob
    {
        #region Attributes
        private readonly MiroTroBankingHwTokenContractDTO _contract;
        #endregion

        public MiroTroBankingHwTokenJob(IHelperManager specificPlatform, MiroTroBankingHwTokenContractDTO c) : base(specificPlatform)
        {
            _contract = c;
        }

        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.NeedActivation;

        // Not Implemented!!! (no login for hardware tokens in this module)
        public override System.Threading.Tasks.Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            throw new System.NotImplementedException();
        }

        public override System.Threading.Tasks.Task<bool> IsLoginRequiredTask()
        {
            throw new System.NotImplementedException();
        }

        public override System.Threading.Tasks.Task ExecLogout()
        {
            throw new System.NotImplementedException();
        }
    }
}
