/*
 * Runs a banking job for a soft-certificate contract and hands login, the login-required check and
 * logout to a SellazaLoginCert instance. SetData must run first, because it stores the vendor code
 * and version, keeps the intra service and builds that instance from the base class's platform
 * manager, logger, language and parameters. ExecLogin wraps the delegated login so that an
 * exception becomes an ExeResult with code -1 and IspFatalError, which is logged after the catch,
 * and it also logs entry and exit under a fresh GUID.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login;
using Sellaza.Welletro.Valnerel.DataContracts;

using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.SellazaEbanking
{
    
    /// <summary>
    /// Holds the contract given at construction. Everything else it needs comes later through
    /// SetData.
    /// </summary>
    public class MiroTroBankingSoftCertJob : MiroTroBankingBaseJob
    {
        private readonly MiroTroBankingSoftCertContractDTO _contract;

        private IValnerelIntraService _valnerelIntra;
        private string _vendorApp;
        private string _vendorVersion;
        /// <summary>
        /// Stays null until SetData runs, so ExecLogin, IsLoginRequiredTask and ExecLogout need
        /// SetData to have been called first.
        /// </summary>
        private SellazaLoginCert _certMng;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="platformSpecificManager">Intra-webservice manager.</param>
        /// <param name="c">PF Ebanking contract.</param>
        public MiroTroBankingSoftCertJob(IHelperManager platformSpecificManager, MiroTroBankingSoftCertContractDTO c)
            : base(platformSpecificManager)
        {
            _contract = c;
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService,  IValnerelLogManager valnerelLogger, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            // The base call runs first because the SellazaLoginCert built below reads base
            // properties such as SpecificPlatform, ValnerelLogger, LogType, LanguageCode and
            // SellazaEbankingParams.
            await base.SetData(valnerelIntraService,  valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            _vendorApp = GetSwCode();
            _vendorVersion = GetSwVersion();
            _valnerelIntra = valnerelIntraService;
            _certMng = new SellazaLoginCert(SpecificPlatform, _valnerelIntra, ValnerelLogger, LogType, _contract, LanguageCode, SellazaEbankingParams);
        }
        
        /// <summary>
        /// Reports Waiting as the state used when user interaction is needed.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.Waiting;


        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            // A new GUID for each call ties together the entry, exception and exit log lines of
            // one login.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered MiroTroBankingSoftCertJob.ExecLogin: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"",
                logGuid, BatchLogDto.Id, item.Id, item.Type);

            ExceptionDispatchInfo capturedException = null;
            // The item is stored on the job before the login runs.
            BatchLogItemDto = item;
            ExeResult loginResult;

            try
            {
                loginResult = await _certMng.LoginTask();
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                loginResult = new ExeResult();
                loginResult.Result.ResultCode = -1;
                loginResult.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Exception in {nameof(MiroTroBankingSoftCertJob)}.{nameof(ExecLogin)}: ExceptionMessage = \"{ex.Message}\"";
                // An exception is reported as IspFatalError with code -1, unlike a bank-reported
                // failure, whose status comes from LoginTask itself.
                loginResult.Status = ExeStatus.IspFatalError;
            }

            // The exception is logged here, after the catch, using the captured info; the result
            // object built in the catch is still returned normally.
            if (capturedException != null && capturedException.SourceException != null)
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,  "LogGuid = \"{0}\" Exception in {1}.{2}: ", logGuid, nameof(MiroTroBankingSoftCertJob), nameof(ExecLogin));

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit MiroTroBankingSoftCertJob.ExecLogin:  ExeStatus = \"{1}\"",
                logGuid, loginResult.Status);
            return loginResult;
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            // Passed straight through to the certificate login manager.
            return await _certMng.IsLoginRequiredTask();
        }

        public override async Task ExecLogout()
        {
            // Logout is also passed through unchanged; any exception from LogoutTask reaches the
            // caller.
            await _certMng.LogoutTask();
        }
    }
}
