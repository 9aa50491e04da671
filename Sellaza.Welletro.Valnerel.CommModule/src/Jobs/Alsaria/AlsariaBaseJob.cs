/*
 * Runs a bank job for one contract in two phases. SetData must come first: it stores the shared
 * job context through the base class and builds the LoginManager. ExecLogin then logs in, saves a
 * password the bank replaced and, after a successful login, registers the supported session types.
 * ExecuteBatchLogItem picks a handler by the item's session type and passes it the stored login
 * result and fresh parameters from GetSellazaParams. It then writes the outcome back to the item.
 * The login result stored by ExecLogin is the state the two phases share, so items must be run
 * after the login.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.SessionTypes;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria
{
    /// <summary>
    /// Job for the ALSARIA protocol: logs in through LoginManager, then runs each batch item with the
    /// handler chosen by its session type.
    /// </summary>
    public class AlsariaBaseJob : JobBase
    {
        /// <summary>
        /// Contract with the credentials. ExecLogin overwrites its Password when the bank issues a
        /// new one, and every handler receives this same object.
        /// </summary>
        private readonly AlsariaContractDTO _alsariaContractDto;

        /// <summary>
        /// Set only by ExecLogin, whatever the login status; null means no login has run yet.
        /// Handlers built afterwards receive this result and read its session id.
        /// </summary>
        private BaseLoginResult _loginResult;
        
        /// <summary>
        /// Created in SetData, so ExecLogin throws a NullReferenceException if SetData has not run
        /// first.
        /// </summary>
        private LoginManager _loginManager;

        public AlsariaBaseJob(IHelperManager specificPlatform, AlsariaContractDTO alsariaContractDto) : base(specificPlatform)
        {
            _alsariaContractDto = alsariaContractDto;
        }

        public override ExecStateDTO UserInteractionRequired => ExecStateDTO.W_UserInput;

        internal override string GetSwCode() => "PayMaker";

        internal override string GetSwVersion() => "2.1.50.0";

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, 
            BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto,
            string languageCode, LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLogDto, batchLogItem, contractDetailDto, languageCode, logType);

            // Replaces whatever base.SetData left in LanguageCode. The same value goes to the
            // LoginManager and to every handler, and DtaUploadHandler sends it as the LANGUAGE
            // form field.
            LanguageCode = "german";
            // Built here rather than in the constructor because it needs ValnerelIntraService and the
            // contract details that base.SetData supplies.
            _loginManager = new LoginManager(_alsariaContractDto, ValnerelIntraService, valnerelLogger, logType, SpecificPlatform, 
                LanguageCode, GetSwCode(), GetSwVersion(), GetSellazaParams());
        }

        /// <summary>
        /// Builds the connection settings anew on each call, so SetData and every GetSessionHandler
        /// call read the proxy configuration again. Proxy address, user and password come from
        /// ProxySettings when it is initialized. Otherwise they come from the WinHttpProxy section
        /// of the client config file, with an empty string as the default.
        /// </summary>
        protected virtual AlsariaParams GetSellazaParams()
        {
            var proxySettings = new ProxySettings(SpecificPlatform);
            

            var sellazaParams = new AlsariaParams
            {
                HttpProxy = proxySettings.IsInitialized ? proxySettings.GetFullProxyIp() : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, ".\\isclnt.config.txt"),
                HttpProxyUser = proxySettings.IsInitialized ? proxySettings.ProxyUser : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, ".\\isclnt.config.txt"),
                HttpProxyPassword = proxySettings.IsInitialized ? proxySettings.ProxyPassword : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, ".\\isclnt.config.txt"),                    
                UserAgent = Constants.UserAgent
            };

            // A BankId that is not a number leaves bankId at 0, which no case below matches.
            int.TryParse(ContractDetailDto.BankId, out var bankId);
            sellazaParams.BankId = bankId;

            // Only these two bank ids get a host, path and bank name. For any other id, BaseUrl,
            // Url and BankName keep their default values, and the upload handler builds its URL
            // and BANK field from exactly these properties.
            switch (sellazaParams.BankId)
            {
                case 6808:
                    sellazaParams.BaseUrl = "sellaza.sparhafen.ch";
                    sellazaParams.Url = "/auto_fct.eval";
                    sellazaParams.BankName = "ALSARIA";
                    break;
                case 8307:
                    sellazaParams.BaseUrl = "sellaza.alsaria.ch";
                    sellazaParams.Url = "/auto_fct.eval";
                    sellazaParams.BankName = "ALSARIA";
                    break;
            }

            return sellazaParams;
        }

        /// <summary>
        /// Each login call gets its own GUID, so all log lines of this login, including those
        /// written by LoginManager, share one key.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            var logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered AlsariaBaseJob.ExecLogin: BatchLogDTO.Id = \"{1}\" AlsariaBaseJob.Number = \"{2}\"", logGuid, BatchLogDto.Id, _alsariaContractDto.Contract.Number);

            BatchLogItemDto = item;

            var loginResult = await _loginManager.LoginTask(logGuid, _alsariaContractDto.Password, _alsariaContractDto.Contract, BatchLogDto, BatchLogItemDto);

            // A non-empty NewPassword means the bank replaced the password during login. It is
            // written into the shared contract and saved at once, so the next login and every
            // handler use the new value.
            if (!string.IsNullOrEmpty(loginResult.NewPassword))
            {
                _alsariaContractDto.Password = loginResult.NewPassword;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                await ValnerelIntraService.SaveContract(_alsariaContractDto);
            }

            // Session types are registered only after a successful login; a failed login still
            // stores its result below.
            if (loginResult.Status == ExeStatus.IspSuccess)
            {
                await SaveSessions(logGuid, _alsariaContractDto.Contract.BankId);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit AlsariaBaseJob.ExecLogin:  ExeStatus = \"{1}\"", logGuid, loginResult.Status);

            // Any result, failed ones included, makes IsLoginRequiredTask return false from here
            // on.
            _loginResult = loginResult;

            return new ExeResult
            {
                Status = loginResult.Status,
                Result = loginResult.Result
            };
        }

        /// <summary>
        /// Passes the fixed session type ids 100, 200 and 201, together with the log GUID and log
        /// type, to the base-class overload.
        /// </summary>
        private async Task SaveSessions(string logGuid, object bankId)
        {
            var listOfSupportedTypes = new List<int>();
            listOfSupportedTypes.Add(100);
            listOfSupportedTypes.Add(200);
            listOfSupportedTypes.Add(201);

            await SaveSessions(listOfSupportedTypes, logGuid, LogType);
        }

        /// <summary>
        /// A login is needed until ExecLogin has stored a login result.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {
            return _loginResult == null;
        }

        public override async Task ExecLogout()
        {

        }

        /// <summary>
        /// Runs one batch item. It marks the item Executing with a start time, lets the handler for
        /// its session type do the work, then applies and stores the result through UpdateState and
        /// SaveTask. A null item is logged as fatal and throws ArgumentNullException before any
        /// state is touched.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in AlsariaBaseJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            var logGuid = Guid.NewGuid().ToString();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered AlsariaBaseJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"", logGuid, BatchLogDto.Id, item.Id, item.Type.ToString());

            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Executing;

            var exeResult = new ExeResult
            {
                Status = ExeStatus.IspTerminate,
                Result =
                {
                    ResultCode = 99,
                    ResultDescription = string.Empty
                }
            };

            // A new handler is built for every item, carrying the current _loginResult and freshly
            // built connection parameters.
            var sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                exeResult = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);
                // The item's session is marked inactive only when the handler asks for it and its
                // result code is 1.
                if (sessionHandler.SetSessionInactive && exeResult.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                // A type with no handler ends the item as IspFatalError with result code 9 instead
                // of throwing.
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
                exeResult = new ExeResult
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result
                    {
                        ResultCode = 9,
                        ResultDescription = $"LogGuid = \"{logGuid}\" Not supported SessionTypeDTO!"
                    }
                };
            }

            // Both branches reach these two calls, so the result is applied and saved whether or
            // not a handler existed. If the handler's ExecuteTask throws, both calls are skipped.
            UpdateState(item, exeResult);

            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit AlsariaBaseJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State.ToString(), item.DetailInfo);
        }

        /// <summary>
        /// Maps the three supported session types to their handlers. Any other type yields null,
        /// which ExecuteBatchLogItem reports as unsupported.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            ISessionHandler handler = null;

            switch (type)
            {
                case SessionTypeDTO.DtaUpload:
                    handler = new DtaUploadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, GetSellazaParams(), type, _alsariaContractDto, _loginResult, LanguageCode);
                    break;
                case SessionTypeDTO.Mt940Download:
                    handler = new Mt940DownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, GetSellazaParams(), type, _alsariaContractDto, _loginResult, LanguageCode);
                    break;
                case SessionTypeDTO.EsrDownload:
                    handler = new EsrDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, GetSellazaParams(), type, _alsariaContractDto, _loginResult, LanguageCode);
                    break;
            }

            return handler;
        }
    }
}
