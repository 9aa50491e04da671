/*
 * Base class for MiroTroBanking jobs. SetData builds a per-bank SellazaEbankingParams object, and
 * ExecuteBatchLogItem passes each batch item to a session handler chosen by its session type, then
 * saves the outcome on the item. The parameters start from a built-in table keyed by the
 * contract's numeric bank id. A per-bank section of isclnt.config.txt can override them, and proxy
 * data comes from ProxySettings or a WinHttpProxy section. SetData must complete before
 * ExecuteBatchLogItem, because the handlers are built from the SellazaEbankingParams and
 * FileManager it sets. Subclasses add the login handling and call SaveMiroTroBankingSessions to
 * record which session types a contract supports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using LogType = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO.LogType;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking
{
    /// <summary>
    /// Derived jobs share SetData, the session dispatch and the bank parameter table. The fields
    /// below are filled in by SetData and then handed to the session handlers.
    /// </summary>
    public abstract class MiroTroBankingBaseJob : JobBase
    {
        #region Attributes
        /// <summary>
        /// Null until SetData has run. Every handler except InitHandler is constructed with it.
        /// </summary>
        protected SellazaEbankingParams SellazaEbankingParams;
        protected FileManager FileManager;
        /// <summary>
        /// Must be assigned before GetSellazaEbankingParams runs, because that method reads
        /// IsInitialized on it to choose where the proxy values come from.
        /// </summary>
        protected ProxySettings _proxySettings;
        #endregion

        protected MiroTroBankingBaseJob(IHelperManager specificPlatform) : base(specificPlatform)
        {
        }

        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto, string languageCode,
            LogType logType)
        {
            // The base call must run first: GetSellazaEbankingParams reads ContractDetailDto,
            // ValnerelLogger and LogType, which it sets up.
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode, logType);
            // GetSellazaEbankingParams reads the proxy data, so it is loaded before it.
            _proxySettings = new ProxySettings(SpecificPlatform);
            // GetSwCode and GetSwVersion become the two halves of UserAgent, but only when a
            // config override sets the default V3 server type.
            SellazaEbankingParams = await GetSellazaEbankingParams(GetSwCode(), GetSwVersion());
            // In GetSessionHandler, only DtaUploadHandler receives FileManager.
            FileManager = new FileManager(SpecificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        internal override string GetSwCode()
        {
            // Passed as vendorApplication to GetSellazaEbankingParams, where it becomes the part
            // before the slash in UserAgent.
            return "MELBETRA VALNEREL";
        }

        internal override string GetSwVersion()
        {
            return Constants.SoftwareVersion;
        }

        /// <summary>
        /// Creates a new handler for each call. Any session type without a case returns null, for
        /// example Disbanding, even though SaveMiroTroBankingSessions records it.
        /// ExecuteBatchLogItem turns that null into a fatal "not supported" result.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO sessionType)
        {
            ISessionHandler ret = null;
            switch (sessionType)
            {
                case SessionTypeDTO.Mt940Download:
                    {
                        ret = new Mt940DownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, SellazaEbankingParams);
                        break;
                    }
                case SessionTypeDTO.EsrDownload:
                    {
                        ret = new EsrDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, SellazaEbankingParams);
                        break;
                    }
                // LsvDownload and LsvPlusEsrDownload share one handler type, just as Dta and
                // DtaBvrp share the upload handler below.
                case SessionTypeDTO.LsvDownload:
                case SessionTypeDTO.LsvPlusEsrDownload:
                    {
                        ret = new LsvPlusEsrDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, SellazaEbankingParams);
                        break;
                    }
                case SessionTypeDTO.Dta:
                case SessionTypeDTO.DtaBvrp:
                    {
                        // The only handler that takes FileManager. Its argument order starts with
                        // the intra service rather than the platform.
                        ret = new DtaUploadHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, FileManager, SellazaEbankingParams);
                        break;
                    }
                // ConfirmReceipt gets the same CommonDownloadHandler as the larger group below; it
                // simply has its own case.
                case SessionTypeDTO.ConfirmReceipt:
                    {
                        ret = new CommonDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, SellazaEbankingParams);
                        break;
                    }
                case SessionTypeDTO.PaymentStateDownload:
                case SessionTypeDTO.EdocumentsDownload:
                case SessionTypeDTO.EdocumentsUpload:
                case SessionTypeDTO.BalanceDownload:
                case SessionTypeDTO.TransactionPushDownload:
                case SessionTypeDTO.PaymentStateByIdDownload:
                case SessionTypeDTO.MarketDataDownload:
                case SessionTypeDTO.SecuritiesDetailDownload:
                case SessionTypeDTO.JournalDownload:
                case SessionTypeDTO.GeneralLedgerDownload:
                case SessionTypeDTO.NotificationCountDownload:
                case SessionTypeDTO.Journal3Download:
                case SessionTypeDTO.BvrpDownload:
                case SessionTypeDTO.PushDataDownload:
                    {
                        ret = new CommonDownloadHandler(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, SellazaEbankingParams);
                        break;
                    }
                // InitHandler is the only handler built without SellazaEbankingParams.
                case SessionTypeDTO.Init:
                    {
                        ret = new InitHandler(ValnerelIntraService, SpecificPlatform, ValnerelLogger, LogType);
                        break;
                    }
            }

            return ret;
        }

        /// <summary>
        /// Runs one batch item. It marks the item as the job's current, running item, executes the
        /// matching handler, and then updates and saves the item. A null item is logged as fatal
        /// and throws ArgumentNullException before any state is touched.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            const string methodName = "MiroTroBankingBaseJob.ExecuteBatchLogItem";
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType, $"ArgumentNullException in {methodName}: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(item), "BatchLogItemDTO is mandatory!");
            }

            // A new GUID per call ties together every log line for this item and is also embedded
            // in the "not supported" error description.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Entered {methodName}: BatchLogDTO.Id = \"{BatchLogDto.Id}\" BatchLogItemDTO.Id = \"{item.Id}\" BatchLogItemDTO.Type = \"{item.Type}\"");

            // The item becomes BatchLogItemDto before the handler runs, because the handler
            // receives BatchLogItemDto rather than item.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Running;
            var result = new ExeResult { Status = ExeStatus.IspTerminate, Result = { ResultCode = (int)CommonResultCode.Terminate, ResultDescription = string.Empty } };
            var sessionHandler = GetSessionHandler(item.Type);
            if (sessionHandler != null)
            {
                result = await sessionHandler.ExecuteTask(logGuid, ContractDetailDto, BatchLogItemDto);

                // The session is marked inactive only when the handler asks for it and the
                // ResultCode is Successful. Any other code leaves the session as it was.
                if (sessionHandler.SetSessionInactive && result.Result.ResultCode == (int)CommonResultCode.Successful)
                {
                    await SetSessionInactive(item.Type);
                }
            }
            else
            {
                await ValnerelLogger.FatalTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"Not supported SessionTypeDTO!\"");
                // An unknown type yields IspFatalError with ErrorCallContact, and the item is
                // still updated and saved below.
                result = new ExeResult { Status = ExeStatus.IspFatalError, Result = new Result { ResultCode = (int)CommonResultCode.ErrorCallContact, ResultDescription = $"LogGuid = \"{logGuid}\" Not supported SessionTypeDTO!" } };
            }

            // Both branches reach this point, so the item is updated and saved whether or not a
            // handler existed. An exception thrown by the handler skips these steps.
            UpdateState(item, result);
            await SaveTask(item, LogType);
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Exit {methodName}: BatchLogItemDTO.State = \"{item.State}\" BatchLogItemDTO.DetailInfo = \"{item.DetailInfo}\"");
        }

        /// <summary>
        /// Builds the connection parameters for the bank in ContractDetailDto.BankId in four steps.
        /// It starts from defaults (valid bank, default V3 server type, eDoc status "new"), fills
        /// in the bank's built-in entry, optionally replaces fields from config, and finally adds
        /// proxy values. Any exception is logged as fatal and rethrown.
        /// </summary>
        protected async Task<SellazaEbankingParams> GetSellazaEbankingParams(string vendorApplication, string vendorVersion)
        {
            // Holds a caught exception until it has been logged. Throw then rethrows it with its
            // original stack trace.
            ExceptionDispatchInfo capturedException = null;
            try
            {
                var parRes = new SellazaEbankingParams { IsBankValid = true, ServerType = (int)ServerType.EbankingDefaultV3, EDocRequestMsgStatus = "new" };
                int bankId;
                // A missing or non-numeric BankId leaves bankId at 0. That falls into the default
                // branch, which gives IsBankValid false and ServerType -1.
                int.TryParse(ContractDetailDto.BankId, out bankId);
                parRes.BankId = bankId;
                // Ids from 80001 to 81999 are folded to 80001, so the whole range shares one table
                // entry and one config section. For example, 81234 becomes 80001. The ids 80000
                // and 82000 are not folded.
                if (parRes.BankId > 80000 && parRes.BankId < 82000)
                {
                    parRes.BankId = 80001;
                }
                switch (parRes.BankId)
                {
                    // Ids 444 and 12311 share one entry.
                    case 444:
                    case 12311:
                        parRes.BankName = $"SELLAZA.Model Bank";
                        parRes.BankShortName = $"CLXM";
                        parRes.Fqdn = $"e-banking.melbetra.com";
                        parRes.Url = $"e-banking.melbetra.com";
                        parRes.AuthenticationPath = $"/mdbLogin";
                        parRes.ClientPath = $"/mdbClientCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/mdbSoftCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/mdbSoftCertLogin";
                        break;
                    case 761:
                        parRes.BankName = $"Alpha Bank AG";
                        parRes.BankShortName = $"ALPB";
                        parRes.Fqdn = $"eb.alphabank.example";
                        parRes.Url = $"eb.alphabank.example";
                        parRes.AuthenticationPath = $"/alphaLogin";
                        parRes.ClientPath = $"/alphaClientCustomer/ibf";
                        break;
                    // This entry leaves Url unset. Only the config override, which copies Fqdn
                    // into Url, gives it a value.
                    case 769:
                        parRes.BankName = "Beta Bank AG";
                        parRes.BankShortName = "BETB";
                        parRes.Fqdn = $"ebanking.betabank.example";
                        parRes.AuthenticationPath = $"/betaLogin";
                        parRes.ClientPath = $"/betaClientCustomer/ibf";
                        break;
                    case 770:
                        parRes.BankName = $"Gamma Bank AG";
                        parRes.BankShortName = $"GAMB";
                        parRes.Fqdn = $"ebanking.gammabank.example";
                        parRes.Url = $"ebanking.gammabank.example";
                        parRes.AuthenticationPath = $"/gammaLogin";
                        parRes.ClientPath = $"/gammaClientCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/gammaSoftCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/gammaSoftCertLogin";
                        break;
                    case 778:
                        parRes.BankName = $"Delta Bank AG";
                        parRes.BankShortName = $"DELB";
                        parRes.Fqdn = $"inba.deltabank.example";
                        parRes.Url = $"inba.deltabank.example";
                        parRes.AuthenticationPath = $"/deltaLogin";
                        parRes.ClientPath = $"/deltaCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/deltaSoftCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/deltaSoftCertLogin";
                        break;
                    case 781:
                        parRes.BankName = $"Epsilon Bank AG";
                        parRes.BankShortName = $"EPSB";
                        parRes.Fqdn = $"www.epsilonbank.example";
                        parRes.Url = $"www.epsilonbank.example";
                        parRes.AuthenticationPath = $"/login";
                        parRes.ClientPath = $"/epsilonClientCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/softCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/softCertLogin";
                        break;
                    case 784:
                        parRes.BankName = $"Zeta Bank AG";
                        parRes.BankShortName = $"ZETB";
                        parRes.Fqdn = $"banking.zetabank.example";
                        parRes.Url = $"banking.zetabank.example";
                        parRes.AuthenticationPath = $"/login";
                        parRes.ClientPath = $"/zetaClientCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/softCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/softCertLogin";
                        break;
                    case 8334:
                        parRes.BankName = $"Eta Bank AG";
                        parRes.BankShortName = $"ETAB";
                        parRes.Fqdn = $"net.etabank.example";
                        parRes.Url = $"net.etabank.example";
                        parRes.AuthenticationPath = $"/ibfLogin";
                        parRes.ClientPath = $"/ibfClientCustomer/ibf";
                        break;
                    case 8440:
                        parRes.BankName = $"Theta Bank AG";
                        parRes.BankShortName = $"THEB";
                        parRes.Fqdn = $"onlinebanking.thetabank.example";
                        parRes.Url = $"onlinebanking.thetabank.example";
                        parRes.AuthenticationPath = $"/thetaLogin";
                        parRes.ClientPath = $"/thetaClientCustomer/ibf";
                        parRes.SoftCertAktivationPath = $"/thetaSoftCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/thetaSoftCertLogin";
                        break;
                    case 8710:
                        parRes.BankName = $"Iota Bank AG";
                        parRes.BankShortName = $"IOTB";
                        parRes.Fqdn = $"ebanking.iotabank.example";
                        parRes.Url = $"ebanking.iotabank.example";
                        parRes.AuthenticationPath = $"/fr/authentification";
                        parRes.ClientPath = $"/fr/teletrans";
                        break;
                    // The only built-in entry with the soft-certificate server type. Its Url ends
                    // with a slash while its Fqdn does not, the same shape the override block
                    // produces for 80001.
                    case 80001:
                        parRes.BankName = $"Kappa Bank";
                        parRes.BankShortName = $"RE";
                        parRes.Fqdn = $"ebanking.kappabank.example";
                        parRes.Url = $"ebanking.kappabank.example/";
                        parRes.SoftCertAktivationPath = $"/softCertActivation";
                        parRes.SoftCertAuthenticationPath = $"/softCertLogin";
                        parRes.ServerType = (int)ServerType.EbankingSoftCertificateV3;
                        break;
                    // Unknown ids get a generated name and Url, IsBankValid false and ServerType
                    // -1. The override block below can still replace ServerType and the paths, but
                    // IsBankValid stays false.
                    default:
                        parRes.BankName = $"hmi.e.banking Institut {parRes.BankId}";
                        parRes.BankShortName = $"RE";
                        parRes.Url = $"www.{parRes.BankId}.hmi.e.banking.ch";
                        parRes.IsBankValid = false;
                        parRes.ServerType = -1;
                        break;
                }

                // Overrides apply only when the section named by the folded id sets
                // OverwriteParameters to Y, in any letter case; for example, id 81234 reads
                // section 80001. Each lookup falls back to the value already in parRes.
                if (SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "OverwriteParameters", "N", ".\\isclnt.config.txt").ToUpper() == "Y")
                {
                    parRes.BankShortName = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "ShortName", parRes.BankShortName, ".\\isclnt.config.txt");
                    parRes.Fqdn = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "Fqdn", parRes.Fqdn, ".\\isclnt.config.txt");
                    // In override mode Url is always replaced by the configured or built-in Fqdn,
                    // which discards any separate built-in Url.
                    parRes.Url = parRes.Fqdn;
                    if (parRes.BankId == 80001)
                    {
                        // For 80001, Fqdn "host" gives Url "host/" and leaves Fqdn unchanged,
                        // while Fqdn "host/" keeps Url "host/" and trims Fqdn to "host". An empty
                        // Fqdn makes Substring throw, and the catch below logs and rethrows it.
                        if (parRes.Url.Substring(parRes.Url.Length - 1, 1) != "/")
                        {
                            parRes.Url += @"/";
                        }
                        if (parRes.Url.Substring(parRes.Fqdn.Length - 1, 1) == @"/")
                        {
                            parRes.Fqdn = parRes.Fqdn.Substring(0, parRes.Fqdn.Length - 1);
                        }
                    }
                    parRes.AuthenticationPath = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "AuthenticationPath", parRes.AuthenticationPath, ".\\isclnt.config.txt");
                    parRes.ClientPath = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "ClientPath", parRes.ClientPath, ".\\isclnt.config.txt");
                    parRes.SoftCertAktivationPath = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "SoftCertAktivierungsPath", parRes.SoftCertAktivationPath, ".\\isclnt.config.txt");
                    parRes.SoftCertAuthenticationPath = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "SoftCertAuthenticationPath", parRes.SoftCertAuthenticationPath, ".\\isclnt.config.txt");
                    var iSeverType = 0;
                    // A non-numeric ServerType in config makes TryParse fail, which sets
                    // ServerType to 0 rather than keeping the built-in value.
                    int.TryParse(SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "ServerType", $"{parRes.ServerType}", ".\\isclnt.config.txt"), out iSeverType);
                    parRes.ServerType = iSeverType;
                    // This is the only place UserAgent is set, so it stays unset outside override
                    // mode and for any other server type.
                    if (parRes.ServerType == (int)ServerType.EbankingDefaultV3)
                    {
                        parRes.UserAgent = $"{vendorApplication}/{vendorVersion}";
                    }
                    //  eBanking
                    parRes.EDocRequestMsgStatus = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "eDocRequestMsgStatus", "new", ".\\isclnt.config.txt");

                    // "-" marks "not configured". The start and end dates are assigned only when
                    // the config supplies a real value.
                    string sValue = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "eDocRequestStartDate", "-", ".\\isclnt.config.txt");
                    if (sValue != "-")
                        parRes.EDocRequestStartDate = sValue;

                    sValue = SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "eDocRequestEndDate", "-", ".\\isclnt.config.txt");
                    if (sValue != "-")
                        parRes.EDocRequestEndDate = sValue;

                    //  MT940
                    switch (SpecificPlatform.ConfigManager.GetProfileValue($"{parRes.BankId}", "mt940DownloadType", "0", ".\\isclnt.config.txt"))
                    {
                        // Only the strings "1" and "2" are recognized. Anything else, including a
                        // missing key, gives 0.
                        case "2":
                            {
                                parRes.Mt940DownloadType = 2;
                                break;
                            }
                        case "1":
                            {
                                parRes.Mt940DownloadType = 1;
                                break;
                            }
                        default:
                            {
                                parRes.Mt940DownloadType = 0;
                                break;
                            }
                    }
                }
                // Proxy values are filled in whether or not overrides were applied. ProxySettings
                // wins when it is initialized; otherwise the WinHttpProxy section is read, with
                // each value defaulting to an empty string.
                if (_proxySettings.IsInitialized)
                {
                    parRes.HttpProxy = _proxySettings.GetFullProxyIp();
                    parRes.HttpProxyUser = _proxySettings.ProxyUser;
                    parRes.HttpProxyPassword = _proxySettings.ProxyPassword;
                }
                else
                {
                    parRes.HttpProxy = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", string.Empty, ".\\isclnt.config.txt");
                    parRes.HttpProxyUser = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", string.Empty, ".\\isclnt.config.txt");
                    parRes.HttpProxyPassword = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", string.Empty, ".\\isclnt.config.txt");
                }

                return parRes;
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            // Reached only after an exception, since the try block otherwise returns. The
            // exception is logged and rethrown, so SetData fails with the original exception.
            if (capturedException?.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "Exception in MiroTroBankingBaseJob.GetSellazaEbankingParams");
                capturedException.Throw();
            }

            return null;
        }

        /// <summary>
        /// Records which session types this contract supports. The bankId argument is not read; the
        /// id comes from ContractDetailDto and uses the same 80001 range rule as
        /// GetSellazaEbankingParams.
        /// </summary>
        protected async Task SaveMiroTroBankingSessions(string logGuid, string bankId)
        {
            int bankIdInt;
            int.TryParse(ContractDetailDto.BankId, out bankIdInt);
            if (bankIdInt > 80000 && bankIdInt < 82000)
            {
                bankIdInt = 80001;
            }

            // The 80001 group gets seven types. All other banks get those seven plus Disbanding
            // and thirteen more download and upload types, 21 in all. Neither list includes
            // LsvDownload or Init.
            List<int> sessionTypes = new List<int>();
            if (bankIdInt == 80001)
            {
                sessionTypes.Add((int)SessionTypeDTO.Dta);
                sessionTypes.Add((int)SessionTypeDTO.DtaBvrp);
                sessionTypes.Add((int)SessionTypeDTO.Mt940Download);
                sessionTypes.Add((int)SessionTypeDTO.EsrDownload);
                sessionTypes.Add((int)SessionTypeDTO.PaymentStateDownload);
                sessionTypes.Add((int)SessionTypeDTO.LsvPlusEsrDownload);
                sessionTypes.Add((int)SessionTypeDTO.ConfirmReceipt);
            }
            else
            {
                sessionTypes.Add((int)SessionTypeDTO.Dta);
                sessionTypes.Add((int)SessionTypeDTO.DtaBvrp);
                sessionTypes.Add((int)SessionTypeDTO.Mt940Download);
                sessionTypes.Add((int)SessionTypeDTO.EsrDownload);
                sessionTypes.Add((int)SessionTypeDTO.PaymentStateDownload);
                sessionTypes.Add((int)SessionTypeDTO.LsvPlusEsrDownload);
                sessionTypes.Add((int)SessionTypeDTO.ConfirmReceipt);
                sessionTypes.Add((int)SessionTypeDTO.Disbanding);

                sessionTypes.Add((int)SessionTypeDTO.EdocumentsDownload);
                sessionTypes.Add((int)SessionTypeDTO.EdocumentsUpload);
                sessionTypes.Add((int)SessionTypeDTO.BalanceDownload);
                sessionTypes.Add((int)SessionTypeDTO.TransactionPushDownload);
                sessionTypes.Add((int)SessionTypeDTO.PaymentStateByIdDownload);
                sessionTypes.Add((int)SessionTypeDTO.MarketDataDownload);
                sessionTypes.Add((int)SessionTypeDTO.SecuritiesDetailDownload);
                sessionTypes.Add((int)SessionTypeDTO.JournalDownload);
                sessionTypes.Add((int)SessionTypeDTO.GeneralLedgerDownload);
                sessionTypes.Add((int)SessionTypeDTO.NotificationCountDownload);
                sessionTypes.Add((int)SessionTypeDTO.Journal3Download);
                sessionTypes.Add((int)SessionTypeDTO.BvrpDownload);
                sessionTypes.Add((int)SessionTypeDTO.PushDataDownload);
            }

            // The session types are passed to SaveSessions as ints, in the order they were added.
            await SaveSessions(sessionTypes, logGuid, LogType);
        }
    }
}
