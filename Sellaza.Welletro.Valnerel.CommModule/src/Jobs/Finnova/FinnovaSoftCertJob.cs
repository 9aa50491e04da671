/*
 * Runs a Finnova bank login that uses a software certificate, as a job derived from
 * FinnovaBaseJob. SetData must run first: it fills the base job and then builds the OnBaLogin
 * manager, which the login-required check, login and logout all delegate to. ExecLogin looks up
 * the certificate file, logs in with the contract's password and certificate passphrase, and saves
 * back any new password the login returns. It saves Finnova sessions only when the status is
 * IspOk.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

using XHelper.ServiceContracts;

using CommProtocols_Finnova = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using CommProtocols = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using CommIO = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using CommIntraService = Sellaza.Welletro.Valnerel.InternalContracts;
using DataContracts = Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova
{
    public class FinnovaSoftCertJob : FinnovaBaseJob
    {
        /// <summary>
        /// Holds the password, certificate file id and certificate passphrase; ExecLogin overwrites
        /// Password on this same object before saving it.
        /// </summary>
        private readonly CommIntraService.FinnovaSoftCertContractDTO _contract;
        /// <summary>
        /// Null until SetData runs, so calling IsLoginRequiredTask, ExecLogin or ExecLogout before
        /// SetData would dereference null.
        /// </summary>
        private CommModule.Jobs.Finnova.Login.OnBaLogin _loginMng;

        public FinnovaSoftCertJob(IHelperManager specificPlatform, CommIntraService.FinnovaSoftCertContractDTO contract)
            : base(specificPlatform)
        {
            _contract = contract;
        }

        public override async Task SetData(
            CommIntraService.IValnerelIntraService valnerelIntraService, 
            CommIO.IValnerelLogManager valnerelLogger,
            DataContracts.BatchLogDTO batchLog, 
            DataContracts.BatchLogItemDTO batchLogItem, 
            DataContracts.ContractDetailDTO contractDetailDto, 
            string languageCode, 
            CommIO.LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            // Built after base.SetData so it can take the base's intra service, platform and
            // FinnovaParams.
            this._loginMng = new Login.OnBaLogin(base.ValnerelIntraService, valnerelLogger, logType, base.SpecificPlatform, base.FinnovaParams, languageCode);
        }

        public async override Task<bool> IsLoginRequiredTask()
        {
            return await this._loginMng.IsLoginRequiredTask();
        }

        public async override Task<CommModule.Contracts.BankProtocols.ExeResult> ExecLogin(DataContracts.BatchLogItemDTO item)
        {
            // One guid per call tags every log entry of this login, so the entries can be
            // correlated.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered FinnovaSoftCertJob.ExecLogin: BatchLogDTO.Id = \"{1}\" FinnovaStandardContractDTO.Number = \"{2}\"", logGuid, BatchLogDto.Id, this._contract.Contract.Number);

            // Stored before login so that later steps use this batch item rather than the one from
            // SetData.
            this.BatchLogItemDto = item;            

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFileInfo: FileId = \"{1}\"", logGuid, this._contract.CertificateFileId);
            // The certificate is resolved from its file id into a FileInfoDTO and passed to the
            // login along with CertificatePass.
            DataContracts.FileInfoDTO certInfo = await ValnerelIntraService.GetFileInfo(this._contract.CertificateFileId);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFileInfo returned: ValnerelFilename = \"{1}\"", logGuid, certInfo.ValnerelFilename);

            var loginResult = await this._loginMng.LoginTask(logGuid, this._contract.Password, this._contract.Contract, this.BatchLogDto, this.BatchLogItemDto, certInfo, this._contract.CertificatePass);
            // Only a non-empty NewPassword is persisted; null or empty keeps the stored password.
            if (!String.IsNullOrEmpty(loginResult.NewPassword))
            {
                this._contract.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(this._contract);
            }

            if (loginResult.Status == CommProtocols.ExeStatus.IspOk)
            {
                // Other statuses skip saving sessions but are still returned below.
                await this.SaveFinnovaSessions(logGuid, this._contract.Contract.BankId);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit FinnovaSoftCertJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.Status);
            // Only Status and Result are copied from the login result.
            return new CommProtocols.ExeResult()
            {
                Status = loginResult.Status,
                Result = loginResult.Result
            };
        }

        public async override Task ExecLogout()
        {
            await this._loginMng.LogoutTask();
        }

        public override DataContracts.ExecStateDTO UserInteractionRequired
        {
            get
            {
                // Always Continue, so this job never requests user interaction.
                return DataContracts.ExecStateDTO.Continue;
            }
        }
    }
}
