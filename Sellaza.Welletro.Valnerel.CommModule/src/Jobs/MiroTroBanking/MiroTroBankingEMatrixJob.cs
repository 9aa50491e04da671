/*
 * Concrete job for eMatrix contracts that extends the base setup with a SellazaLoginCode instance.
 * ExecLogin, IsLoginRequiredTask and ExecLogout all delegate to that instance. ExecLogin passes
 * the contract's stored password and contract data, and saves the contract when a new password
 * comes back. It records the session types only when the login status is IspOk. SetData must run
 * before any login member, because _loginMng is null until then.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using LogType = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO.LogType;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking
{
    /// <summary>
    /// Job for eMatrix contracts: it logs in through SellazaLoginCode, keeps a password the bank
    /// changed, and records the supported sessions after a successful login.
    /// </summary>
    public class MiroTroBankingEMatrixJob : MiroTroBankingBaseJob
    {
        #region Attributes
        private readonly MiroTroBankingEMatrixContractDTO _contract;
        /// <summary>
        /// Null until SetData has run. All three login members dereference it.
        /// </summary>
        private SellazaLoginCode _loginMng;
        #endregion

        public MiroTroBankingEMatrixJob(IHelperManager specificPlatform, MiroTroBankingEMatrixContractDTO c) : base(specificPlatform)
        {
            _contract = c;
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode,
            LogType logType)
        {
            // The base call must run first because the login object needs the
            // SellazaEbankingParams built there.
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            _loginMng = new SellazaLoginCode(SpecificPlatform, ValnerelIntraService, valnerelLogger,
                logType, languageCode, GetSwCode(), GetSwVersion(), SellazaEbankingParams);
        }

        /// <summary>
        /// The hardware-token job reports this same state.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.NeedActivation;

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            const string methodName = "MiroTroBankingEMatrixJob.ExecLogin";
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Entered {methodName}: BatchLogDTO.Id = \"{BatchLogDto.Id}\" MiroTroBankingEMatrixContractDTO.Number = \"{_contract.Contract.Number}\"");

            BatchLogItemDto = item;
            var loginResult = await _loginMng.LoginTask(logGuid, _contract.Password, _contract.Contract, BatchLogDto);

            // The new password is written into _contract before SaveContract, so both the saved
            // contract and later logins by this job use it. This happens whatever the login status
            // is.
            if (!string.IsNullOrEmpty(loginResult.NewPassword)) // Save New Password if changed
            {
                _contract.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\"  Call ValnerelIntraService.SaveContractExt");
                await ValnerelIntraService.SaveContract(_contract);
            }

            // Session types are recorded only on IspOk. A failed login leaves the stored session
            // list untouched.
            if (loginResult.ExeResult.Status == ExeStatus.IspOk)
            {
                await SaveMiroTroBankingSessions(logGuid, _contract.Contract.BankId);
            }
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Exit {methodName}:  ExeStatus = \"{loginResult.ExeResult.Status}\"");
            // The login's ExeResult is returned to the caller unchanged.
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
