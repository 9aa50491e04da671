/*
 * Runs one Sobaco contract as a job. SetData must be called first, because it picks the server
 * language, builds SobacoParams and creates the Sobaco object that the other overrides call.
 * Login, logout and the login check are passed straight to that object. ExecuteBatchLogItem marks
 * an item as processing and lets Sobaco run it under a fresh log GUID, then updates and saves the
 * item's state. Connection settings come from a bank-id switch, an optional override in
 * isclnt.config.txt, and the proxy settings.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco
{
    public class SobacoJob : JobBase
    {
        private readonly SobacoContractDTO _contract;
        private SobacoParams _sobacoParams;
        /// <summary>
        /// Created in SetData and null until then, so the other overrides need SetData to have run
        /// first.
        /// </summary>
        private Sobaco _sobaco;

        public SobacoJob(IHelperManager specificPlatform, SobacoContractDTO c)
            : base(specificPlatform)
        {
            _contract = c;
        }

        #region Overrides of JobBase
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode, LogType logType)
        {
            var sobacoLanguageCode = "de";
            // Only the first letter of languageCode counts: "f", "e" and "i" map to fr, en and it,
            // and anything else maps to de. For example, "it-CH" gives "it". An empty languageCode
            // makes Substring throw.
            switch (languageCode.Substring(0, 1))
            {
                case "f":
                    sobacoLanguageCode = "fr";
                    break;
                case "e":
                    sobacoLanguageCode = "en";
                    break;
                case "i":
                    sobacoLanguageCode = "it";
                    break;
            }

            // The base receives the mapped two-letter code, not the caller's code.
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, sobacoLanguageCode, logType);
            _sobacoParams = await GetSobacoParams(sobacoLanguageCode, contractDetailDto.BankId);
            _sobaco = new Sobaco(SpecificPlatform, ValnerelLogger, LogType, ValnerelIntraService, _sobacoParams, contractDetailDto);
        }

        public override ExecStateDTO UserInteractionRequired { get { return ExecStateDTO.UserInputRequired; } }
        
        internal override string GetSwCode()
        {
            return "MELBETRA VALNEREL";
        }

        internal override string GetSwVersion()
        {
            return CommModule.Common.Constants.SoftwareVersion;
        }

        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            BatchLogItemDto = item;
            return await _sobaco.LoginTask(_contract, BatchLogDto);
        }

        public override async Task<bool> IsLoginRequiredTask()
        {
            return await _sobaco.IsLoginRequiredTask();
        }

        public override async Task ExecLogout()
        {
            await _sobaco.LogOutTask();
        }

        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // A null item is logged as fatal before the exception is thrown.
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in SobacoJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");               
            }

            // A new GUID for each item ties together the entry, handler and exit log lines of one
            // execution.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SobacoJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"", logGuid, BatchLogDto.Id, item.Id, item.Type);

            BatchLogItemDto = item;
            // StartedAt and the Processing state are set before the run. UpdateState and SaveTask
            // then record the result and persist the item.
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Processing;            
            
            var res = await _sobaco.ExecuteTask(logGuid, BatchLogItemDto);
            UpdateState(item, res);
            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SobacoJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State, item.DetailInfo);
        }

        #endregion

        /// <summary>
        /// Chooses the URL by bank id and leaves it unset for any other id unless the config
        /// override supplies one. Proxy settings come from ProxySettings or, when it is not
        /// initialized, from the WinHttpProxy section of isclnt.config.txt.
        /// </summary>
        protected async Task<SobacoParams> GetSobacoParams(string languageCode, string bankId)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                var p = new SobacoParams();

                switch (bankId)
                {
                    case "8252":
                        p.Url = "www.gobanking.ch";
                        break;
                    case "8348":
                        p.Url = "www.cecm.ch";
                        break;
                }

                // The override section is named after ContractDetailDto.BankId rather than the
                // bankId parameter; SetData passes contractDetailDto.BankId as bankId. The Url
                // lookup uses the current p.Url as its default, so a missing Url key keeps the
                // switch value.
                if (SpecificPlatform.ConfigManager.GetProfileValue(ContractDetailDto.BankId, "OverwriteParameters", "N", ".\\isclnt.config.txt").ToUpper() == "Y")
                {
                    p.Url = SpecificPlatform.ConfigManager.GetProfileValue(ContractDetailDto.BankId, "Url", p.Url, ".\\isclnt.config.txt");
                }

                var proxySettings = new ProxySettings(SpecificPlatform);
                if (proxySettings.IsInitialized)
                {
                    p.HttpProxy = proxySettings.GetFullProxyIp();
                    p.HttpProxyUser = proxySettings.ProxyUser;
                    p.HttpProxyPassword = proxySettings.ProxyPassword;
                }
                else
                {                   
                    p.HttpProxy = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, ".\\isclnt.config.txt");
                    p.HttpProxyUser = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, ".\\isclnt.config.txt");
                    p.HttpProxyPassword = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, ".\\isclnt.config.txt");
                }

                p.LanguageCode = languageCode;
                return p;
            }
            catch (Exception ex)
            {
                // The exception is captured inside the catch block and logged after it. Throw then
                // rethrows the exception with its original stack trace.
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "Exception in SobacoJob.GetSobacoParams");
                capturedException.Throw();
            }

            // Reached only if no exception was captured. The try block either returns or its
            // exception is rethrown above.
            return null;
        }
    }
}
