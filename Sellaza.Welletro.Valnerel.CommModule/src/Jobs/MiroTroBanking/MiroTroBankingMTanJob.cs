/*
 * Runs the login side of a MiroTro banking job whose user step is a TAN approval, handing the
 * login, login-required check and logout to a SellazaLoginCode helper. SetData must run before
 * ExecLogin, IsLoginRequiredTask or ExecLogout, because it is the only place that creates that
 * helper. ExecLogin logs on with the contract's stored password, saves the contract when the bank
 * hands back a new password, and stores the bank sessions only when the login result says to
 * continue.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.mTanGridCard;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking
{
    public class MiroTroBankingMTanJob : MiroTroBankingBaseJob
	{
		/// <summary>
		/// Contract passed in by the constructor; ExecLogin reads its password, number and bank id,
		/// and overwrites the password when a new one comes back.
		/// </summary>
		private readonly MiroTroBankingStandardContractDTO _contract;
		/// <summary>
		/// Stays null until SetData runs.
		/// </summary>
		private SellazaLoginCode _loginMng;
		
		public MiroTroBankingMTanJob(IHelperManager specificPlatform, MiroTroBankingStandardContractDTO c) : base(specificPlatform)
        {
            _contract = c;
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, Contracts.Common.IO.IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto,
            string languageCode, Contracts.Common.IO.LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            // The helper is built after base.SetData, since its arguments (ValnerelIntraService,
            // GetSwCode, GetSwVersion, SellazaEbankingParams) come from the base job.
            _loginMng = new SellazaLoginCode(SpecificPlatform, ValnerelIntraService, valnerelLogger, logType, languageCode,  GetSwCode(), GetSwVersion(), SellazaEbankingParams);
        }

        /// <summary>
        /// Tells callers that this job waits for a TAN approval from the user.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.WaitForTANApproval;

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered MiroTroBankingEMatrixJob.ExecLogin: BatchLogDTO.Id = \"{1}\" MiroTroBankingEMatrixContractDTO.Number = \"{2}\"", logGuid, BatchLogDto.Id, _contract.Contract.Number);

            BatchLogItemDto = item;
            // One logGuid is shared by every log line of this call, so all of its entries can be
            // matched up.
            SellazaLoginCodeResult loginResult = await _loginMng.LoginTask(logGuid, _contract.Password, _contract.Contract, BatchLogDto);

            // A non-empty NewPassword is copied into the contract and saved at once, so the next
            // login uses the stored new value.
            if (!string.IsNullOrEmpty(loginResult.NewPassword))
            {
                _contract.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(_contract);
            }

            // Sessions are saved only on IspContinue; any other status returns without touching
            // them.
            if (loginResult.ExeResult.Status == ExeStatus.IspContinue)
                await SaveMiroTroBankingSessions(logGuid, _contract.Contract.BankId);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit MiroTroBankingEMatrixJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.ExeResult.Status);

            return loginResult.ExeResult;
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            return await _loginMng.IsLoginRequiredTask();
        }

        public override async Task ExecLogout()
        {
            await _loginMng.LogoutTask();
        }
	}
}
