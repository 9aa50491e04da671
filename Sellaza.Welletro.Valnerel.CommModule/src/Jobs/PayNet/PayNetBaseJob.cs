/*
 * Runs PayNet batch log items by handing each one to a session handler chosen by its session type.
 * The constructor builds one PayNetParams, holding proxy settings, user agent and the server URL,
 * and every handler created later shares it. Login, login checks and logout are empty or immediate
 * here, so each item's network work happens inside its handler. ExecuteBatchLogItem marks the item
 * running, runs the handler, maps the outcome onto the item through UpdateState and saves it
 * through SaveTask.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet
{
    public class PayNetBaseJob : JobBase
    {

        /// <summary>
        /// Contract whose auth method picks the server URL and which is passed to every session
        /// handler.
        /// </summary>
        private readonly PayNetContractDTO _payNetContractDto;
        private PayNetParams _sellazaParams;

        /// <summary>
        /// The parameters are built once, here; GetParams reads _payNetContractDto, so the contract
        /// must be assigned first.
        /// </summary>
        public PayNetBaseJob(IHelperManager specificPlatform, PayNetContractDTO payNetContractDto) : base(specificPlatform)
        {
            this._payNetContractDto = payNetContractDto;
            _sellazaParams = GetParams();
        }

        /// <summary>
        /// Proxy values come from ProxySettings when it is initialized, otherwise from the
        /// WinHttpProxy section of isclnt.config.txt. Each missing setting becomes an empty string.
        /// </summary>
        private PayNetParams GetParams()
        {
            ProxySettings proxy = new ProxySettings(SpecificPlatform);

            var result = new PayNetParams
            {
                HttpProxy = proxy.IsInitialized ? proxy.GetFullProxyIp() : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, @".\isclnt.config.txt"),
                HttpProxyUser =proxy.IsInitialized ? proxy.ProxyUser : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, @".\isclnt.config.txt"),
                HttpProxyPassword =proxy.IsInitialized ? proxy.ProxyPassword : SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, @".\isclnt.config.txt"),
                UserAgent = Constants.UserAgent
            };
            // User/password contracts read UserPasswordUrl. Every other auth mode falls through to
            // CertificateUrl.
            if (_payNetContractDto.Contract.AuthMethod.Type == AuthModeDTO.eUserPassword)
            {
                result.Url = SpecificPlatform.ConfigManager.GetProfileValue("PayNet", "UserPasswordUrl", string.Empty, @".\isclnt.config.txt");
            }
            else
            {
                result.Url = SpecificPlatform.ConfigManager.GetProfileValue("PayNet", "CertificateUrl", string.Empty, @".\isclnt.config.txt");
            }
            return result;
        }
        
        #region JobBase overrides

        public override ExecStateDTO UserInteractionRequired
        {
            get { return ExecStateDTO.eDialogIdle; }
        }

        internal override string GetSwCode()
        {
            return "VALNEREL";
        }

        internal override string GetSwVersion()
        {
            return "2.1.50.0";
        }

        /// <summary>
        /// Reports IspContinue without any network call. Together with IsLoginRequiredTask
        /// returning false, the job has no separate login step.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            return await Task.FromResult(new ExeResult() { Status = ExeStatus.IspContinue } );
        }

        public override Task<bool> IsLoginRequiredTask()
        {
            return Task.FromResult(false);
        }

        public override async Task ExecLogout()
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException on a null item after logging it as fatal. The item is
        /// stored as the current BatchLogItemDto before any handler runs.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, "ArgumentNullException in PayNetBaseJob.ExecuteBatchLogItem: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException("item", @"BatchLogItemDTO is mandatory!");
            }
            // A fresh GUID per call ties together the entry log, the handler's logging and the
            // exit log for this item.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered PayNetBaseJob.ExecuteBatchLogItem: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"", logGuid, BatchLogDto.Id, item.Id, item.Type);
            
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.eRunning;

            // Default value if any error occurrs
            ExeResult result = new ExeResult();
            // Result used if the handler returns nothing better: terminate with result code 99 and
            // an empty description.
            result.Status = ExeStatus.IspTerminate;
            result.Result.ResultCode = 99;
            result.Result.ResultDescription = string.Empty;

            // Unknown session types make GetSessionHandler throw NotSupportedException, so the
            // item is then neither updated nor saved here.
            var sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                result = await sessionHandler.ExecuteTask(logGuid,ContractDetailDto, BatchLogItemDto);
                // The session is marked inactive only when the handler asks for it and reports
                // result code 1. Any other code keeps the session as it is.
                if (sessionHandler.SetSessionInactive && result.Result.ResultCode == 1)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
                result = new ExeResult
                {
                    Status = ExeStatus.IspFatalError,
                    Result = new Result
                    {
                        ResultCode = 9,
                        ResultDescription = string.Format("LogGuid = \"{0}\" Not supported SessionTypeDTO!", logGuid)
                    }
                };
            }

            // The state is mapped onto the item before it is saved, so the saved item carries the
            // final result.
            UpdateState(item, result);
            await SaveTask(item, LogType);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit PayNetBaseJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"", logGuid, item.State, item.DetailInfo);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates a new handler for each call with the shared parameters, contract, language code
        /// and batch log, plus its own DialogManager. The list, download and upload types are the
        /// only ones accepted.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            ISessionHandler result = null;
            switch (type)
            {
                case SessionTypeDTO.ePayNetDownloadList:
                    result = new PayNetDownloadListHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, this._sellazaParams, type, _payNetContractDto, this.LanguageCode, new DialogManager( ValnerelIntraService, ValnerelLogger), BatchLogDto);
                    break;
                case SessionTypeDTO.ePayNetDownlaod:
                    result = new PayNetDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, this._sellazaParams, type, _payNetContractDto, this.LanguageCode, new DialogManager(ValnerelIntraService, ValnerelLogger), BatchLogDto);
                    break;
                case SessionTypeDTO.ePayNetUpload:
                    result = new PayNetUpladHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, this._sellazaParams, type, _payNetContractDto, this.LanguageCode, new DialogManager(ValnerelIntraService, ValnerelLogger), BatchLogDto);
                    break;
                default:
                    throw new NotSupportedException(string.Format("Session type {0} not supported", type));
            }
            return result;
        }

        #endregion
    }
}
