/*
 * Drives the Finnova login for one standard contract. SetData must be awaited first, because it
 * builds the OnBaLogin helper that IsLoginRequiredTask, ExecLogin and ExecLogout all delegate to.
 * ExecLogin tags its log lines with a fresh GUID and passes the contract's stored password to the
 * helper. It then saves any replacement password the helper reports, and saves the Finnova
 * sessions only after a successful login.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova
{
    public class FinnovaStandardJob : FinnovaBaseJob
    {
        /// <summary>
        /// Supplies the number, bank id and password used at login; its Password is overwritten in
        /// place when the login returns a new one, just before the contract is saved.
        /// </summary>
        private readonly FinnovaStandardContractDTO _contract;
        /// <summary>
        /// Null until SetData runs, so every delegating method below depends on SetData having been
        /// awaited.
        /// </summary>
        private OnBaLogin _loginMng;

        public FinnovaStandardJob(IHelperManager specificPlatform, FinnovaStandardContractDTO contract) : base(specificPlatform)
        {
            _contract = contract;
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);

            _loginMng = new OnBaLogin(ValnerelIntraService, valnerelLogger, logType, SpecificPlatform, FinnovaParams, languageCode);
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            return await _loginMng.IsLoginRequiredTask();
        }

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // Correlates the debug lines of this attempt and is also handed to LoginTask and
            // SaveFinnovaSessions.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered FinnovaStandardJob.ExecLogin: BatchLogDTO.Id = \"{1}\" FinnovaStandardContractDTO.Number = \"{2}\"",
                logGuid, BatchLogDto.Id, _contract.Contract.Number);

            BatchLogItemDto = item;

            var loginResult = await _loginMng.LoginTask(logGuid, _contract.Password, _contract.Contract, BatchLogDto, BatchLogItemDto);
            // Checked before the status, so a new password is saved even when the login status is
            // not Ok.
            if (!string.IsNullOrEmpty(loginResult.NewPassword))
            {
                _contract.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(_contract);
            }

            if (loginResult.Status == ExeStatus.Ok)
            {
                // Sessions are saved for the contract's bank only on ExeStatus.Ok.
                await SaveFinnovaSessions(logGuid, _contract.Contract.BankId);    
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit FinnovaStandardJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.Status);
            return new ExeResult
            {
                Status = loginResult.Status,
                Result = loginResult.Result
            };
        }

        public override async Task ExecLogout()
        {
            await _loginMng.LogoutTask();
        }

        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.Required;
    }
}
