/*
 * Connects a contract to the bank over OFX and runs its download and upload sessions. The
 * constructor builds the connection parameters, then picks one of two login managers depending on
 * whether the contract needs a hardware token. It also creates the shared session data and the
 * account manager. LoginTask logs in and keeps only the accounts that carry a balance; ExecuteTask
 * later hands that list to the session handler chosen for each batch item. Because of this,
 * LoginTask must run before ExecuteTask for the download handlers to see accounts. LogOutTask
 * clears the accounts and resets the transaction counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.OfflineReader;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.Pain001;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211
{
    /// <summary>
    /// Implements the bank job contract on top of BriritorBase, which supplies ExecuteHandledTask,
    /// ExecuteHandledDataTask and the logger, platform and service members used below.
    /// </summary>
    public class BriritorOfx : BriritorBase, IBriritorOfx
    {
        private ContractDetailDTO _contract;
        private BriritorOfxParams _briritorOfxParams;
        /// <summary>
        /// One instance is created per job and passed to the account manager and to every download
        /// or upload handler, so the transaction counter and id delegate are common to all of them.
        /// </summary>
        private SessionSharedData _sharedData;
        /// <summary>
        /// Holds either an AccessKeyManager or an offline reader LoginManager, fixed at
        /// construction by the contract's hardware token flag.
        /// </summary>
        private ILogin _loginManager;
        private AccountManager _accountManager;

        /// <summary>
        /// Accounts kept by the last LoginTask; null before any login, after LogOutTask, or when
        /// retrieval returned no data, and passed as is to the download handlers.
        /// </summary>
        private List<AccountInfo> _accounts;
        
        /// <summary>
        /// Must be set before GetBriritorOfxParams runs, because that method reads it to choose between
        /// the platform proxy and the config file.
        /// </summary>
        private ProxySettings _proxySettings;

        public BriritorOfx(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger,
        LogType logType, ContractDetailDTO contract, string languageCode, string vendorApplication, string vendorVersion) : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _contract = contract;
            _sharedData = new SessionSharedData();
            // The counter starts at zero here and is set back to zero on logout, so each login
            // session numbers its transactions from the same start.
            _sharedData.TransactionIdCounter = 0;
            // The id delegate is stored on the shared data so that the components holding it get
            // their transaction ids through this job.
            _sharedData.GetTransactionId = GetTransactionId;
            // Assigned here because GetBriritorOfxParams below depends on it; moving this after the
            // params calls would leave it null there.
            _proxySettings = new ProxySettings(specificPlatform);

            DialogManager dialogManager = new DialogManager(valnerelIntraService, valnerelLogger);
            // A hardware token selects the access key login together with the access key user
            // agent; any other contract uses the offline reader login with the default user agent.
            if (contract.AuthMethod.NeedsHardwareToken)
            {
                _briritorOfxParams = GetBriritorOfxParams(true, contract.BankId, languageCode, vendorApplication, vendorVersion);
                _loginManager = new AccessKeyManager(specificPlatform, valnerelLogger, logType, _briritorOfxParams, dialogManager, valnerelIntraService);
            }
            else
            {
                _briritorOfxParams = GetBriritorOfxParams(false, contract.BankId, languageCode, vendorApplication, vendorVersion);
                _loginManager = new Login.OfflineReader.LoginManager(specificPlatform, valnerelLogger, logType, _briritorOfxParams, dialogManager, valnerelIntraService);
            }

            // Created last because it needs both the finished parameters and the shared data.
            _accountManager = new AccountManager(valnerelIntraService, specificPlatform, valnerelLogger, logType, contract.Number, _sharedData, _briritorOfxParams);
        }

        /// <summary>
        /// Performs login to bank and retrieves the accounts of the contract. Accounts without balance information are skipped.
        /// </summary>
        /// <param name="batchLog">BatchLog parameter</param>
        /// <param name="batchLogItem">BatchLogItem parameter</param>
        /// <returns>Result of the login and of the account retrieval</returns>
        public async Task<ExeResult> LoginTask(BatchLogDTO batchLog, BatchLogItemDTO batchLogItem)
        {
            string logGuid = Guid.NewGuid().ToString();
            // The login runs inside the base class's ExecuteHandledTask under the name
            // "BriritorOfx.LoginTask" together with the logger and log type.
            return await ExecuteHandledTask(async () =>
            {
                return await DoLoginTask(logGuid, batchLog, batchLogItem);
            }, "BriritorOfx.LoginTask", ValnerelLogger, LogType);
        }

        /// <summary>
        /// Performs login to bank and retrieves the accounts of the contract. Accounts without balance information are skipped.
        /// </summary>
        /// <param name="logGuid">LogGuid parameter to track the login to a specific bank</param>
        /// <param name="batchLog">BatchLog parameter</param>
        /// <param name="batchLogItem">BatchLogItem parameter</param>
        /// <returns>Result of the login and of the account retrieval</returns>
        private async Task<ExeResult> DoLoginTask(string logGuid, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem)
        {
            await ValnerelLogger.DebugTask(LogType, "Entered BriritorOfx.LoginTask: BatchLogDTO.Id = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", batchLog.Id, batchLogItem.Id);

            // On a failed login the method returns at once, before accounts are fetched, so
            // _accounts keeps whatever value it had.
            ExeResult exeResult = await _loginManager.LoginTask(_contract, batchLog);
            if (exeResult.Status != ExeStatus.ValnerelOk)
            {
                await ValnerelLogger.DebugTask(LogType, "Exit BriritorOfx.LoginTask:  Status = \"{0}\" {1}", exeResult.Status, exeResult.Result);
                return exeResult;
            }

            
            DataResult<List<AccountInfo>> accResult = await _accountManager.GetAccounts();
            // A failed account retrieval turns the result into IspFatalError with the retrieval's
            // code and description, but the method carries on and still filters whatever data came
            // back.
            if (accResult.Result.ResultCode != (int)RetrieveAccountsErrors.OK)
            {
                exeResult.Result.ResultCode = accResult.Result.ResultCode;
                exeResult.Result.ResultDescription = "Not possible to obtain accounts; ResultDescription: " + accResult.Result.ResultDescription;
                exeResult.Status = ExeStatus.IspFatalError;
            }

            // Logs the raw count before filtering, or "NULL" when no list was returned.
            await ValnerelLogger.InfoTask(LogType, "Accounts.Count = \"{0}\"", accResult.Data != null ? accResult.Data.Count.ToString() : "NULL");
            if(accResult.Data != null)
            {
                // BRIRITOR does not use a correct naming schema in OFX format, if the bank sends accounts like this:
                // BankAcctInfo (<BANKACCTINFO>) = null
                // hence we skip these accounts to avoid storing them to our data base.
                _accounts = accResult.Data.Where(a => a.BankAcctInfo != null && a.BankAcctInfo.BriritorBankAcctInfo != null && !String.IsNullOrEmpty(a.BankAcctInfo.BriritorBankAcctInfo.BalAmt)).ToList();
                await ValnerelLogger.InfoTask(LogType, "Accounts.Count = \"{0}\" after removing special accounts", _accounts.Count.ToString());
                
                // This predicate is the exact negation of the filter above, so every returned
                // account is either kept or logged here, never both. For example, 5 accounts of
                // which 2 lack a BalAmt give 3 stored accounts and 2 log lines.
                foreach (var a in accResult.Data.Where(a => a.BankAcctInfo == null || a.BankAcctInfo.BriritorBankAcctInfo == null || String.IsNullOrEmpty(a.BankAcctInfo.BriritorBankAcctInfo.BalAmt)))
                {
                    // The first failing check decides the message, so an account without
                    // BankAcctInfo is reported only for that, even though its inner data is
                    // missing too.
                    string messageDetail = String.Empty;
                    if (a.BankAcctInfo == null){
                        messageDetail = "BankAcctInfo (<BANKACCTINFO>) = null";
                    }
                    else if (a.BankAcctInfo.BriritorBankAcctInfo == null){
                        messageDetail = "<BRIRITOR.BANKACCTINFO> is null";
                    }
                    else if(String.IsNullOrEmpty(a.BankAcctInfo.BriritorBankAcctInfo.BalAmt)){
                        messageDetail = "<BRIRITOR.BANKACCTINFO> <BALAMT/> </BRIRITOR.BANKACCTINFO> is null";
                    }

                    await ValnerelLogger.InfoTask(LogType, "Skipped the account with Desc = \"{0}\" and {1}", a.Desc, messageDetail);
                }
            }
            else
            {
                // Clears the accounts left over from an earlier login, so the download handlers
                // receive null.
                _accounts = null;
            }

            return exeResult;
        }

        public async Task LogOutTask()
        {
            // The accounts and the counter are reset only after the login manager's logout has
            // finished.
            await _loginManager.LogoutTask(_contract);
            _accounts = null;
            _sharedData.TransactionIdCounter = 0;
        }
        
        /// <summary>
        /// Perform check to see whether the login already happened or this is a first-time login
        /// </summary>
        /// <returns>True if the login is necessary; False otherwise</returns>
        public async Task<bool> IsLoginRequiredTask()
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered BriritorOfx.IsLoginRequiredTask", logGuid);
            // Login counts as required when the handled call fails or the account retrieval does
            // not return OK; a successful account fetch is taken as proof the session is still
            // valid.
            bool isLoginRequired = false;

            var retVal = await ExecuteHandledDataTask(async () =>
            {
                return await GetLoginDataTask();
            }, logGuid, "BriritorOfx.IsLoginRequiredTask", ValnerelLogger, LogType);

            // retVal.Result is the outcome of the handled call itself, while retVal.Data.Result
            // further down is the outcome of the account retrieval inside it.
            if (retVal.Result.ResultCode != (int)RetrieveAccountsErrors.OK){
                isLoginRequired = true;
            }
            else 
            {
                DataResult<List<AccountInfo>> data = retVal.Data;
                isLoginRequired = (data.Result.ResultCode != (int)RetrieveAccountsErrors.OK);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit BriritorOfx.IsLoginRequiredTask: IsLoginRequired = \"{1}\"", logGuid, isLoginRequired);
            return isLoginRequired;
        }

        /// <summary>
        /// Retrieves the accounts of the contract from the bank
        /// </summary>
        /// <returns>Returns the accounts together with the result of the retrieval</returns>
        private async Task<DataResult<List<AccountInfo>>> GetLoginDataTask()
        {
            // Uses the same GetAccounts call as the login, but the list is neither filtered nor
            // stored in _accounts.
            return await _accountManager.GetAccounts();
        }

        //***************************************************************************************************************
        #region Session execution
        //***************************************************************************************************************

        public async Task<ExeResult> ExecuteTask(string logGuid, BatchLogItemDTO batchLogItem)
        {
            // Runs inside ExecuteHandledTask under the name "BriritorOfx.ExecuteTask", like
            // LoginTask.
            return await ExecuteHandledTask(async () =>
            {
                return await DoExecuteTask(logGuid, batchLogItem);
            }, "BriritorOfx.ExecuteTask", ValnerelLogger, LogType);
        }

        private async Task<ExeResult> DoExecuteTask(string logGuid, BatchLogItemDTO batchLogItem)
        {
            // A new handler is built for every batch item, so it sees the current _accounts and
            // the shared data at that moment.
            var sessionTypeHandler = GetSessionHandler(batchLogItem.Type);
            if (sessionTypeHandler != null)
            {
                return await sessionTypeHandler.ExecuteTask(logGuid, _contract, batchLogItem);
            }

            await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);
            // Session types with no handler end as IspFatalError with result code 9, and the
            // logGuid is placed in the description.
            return new ExeResult { Status = ExeStatus.IspFatalError, Result = { ResultCode = 9, ResultDescription = String.Format("LogGuid = \"{0}\" Not supported SessionTypeDTO!", logGuid) } };
        }

        /// <summary>
        /// Maps a session type to a new handler, or returns null for any type not listed. Mt942
        /// statements and balances share one handler, and all six Camt types share another. The
        /// download handlers get the parameters, the shared data, the contract number and the
        /// accounts. InitHandler gets none of these, and the Pain001 upload handler gets the
        /// parameters and shared data but no contract number or accounts.
        /// </summary>
        private ISessionHandler GetSessionHandler(SessionTypeDTO type)
        {
            ISessionHandler sessionHandler = null;
            switch (type)
            {
                case SessionTypeDTO.Mt94x_STMT:
                {
                    sessionHandler = new Mt940DownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _briritorOfxParams, _sharedData, _contract.Number, _accounts);
                    break;
                }
                case SessionTypeDTO.ESR:
                {
                    sessionHandler = new EsrDownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _briritorOfxParams, _sharedData, _contract.Number, _accounts);
                    break;
                }
                case SessionTypeDTO.Mt942_STMT:
                case SessionTypeDTO.Mt942_BAL:
                {
                    sessionHandler = new Mt942DownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _briritorOfxParams, _sharedData, _contract.Number, _accounts);
                    break;
                }
                case SessionTypeDTO.Init_PROV:
                {
                    sessionHandler = new InitHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType);
                    break;
                }
                case SessionTypeDTO.CamtReports:
                case SessionTypeDTO.CamtEntries:
                case SessionTypeDTO.CamtIntraday:
                case SessionTypeDTO.Camt52_Reports:
                case SessionTypeDTO.Camt53_Entries:
                case SessionTypeDTO.Camt54_Statements:
                {
                    sessionHandler = new CamtDownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _briritorOfxParams, _sharedData, _contract.Number, _accounts);
                    break;
                } 
                case SessionTypeDTO.Pain001_CCT:
                {
                    sessionHandler = new Pain001UploadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _briritorOfxParams, _sharedData);
                    break;
                }
            }

            return sessionHandler;          
        }

        #endregion

        //***************************************************************************************************************
        #region Private methods
        //***************************************************************************************************************
        
        private BriritorOfxParams GetBriritorOfxParams(bool isAccessKey, string bankId, string languageCode, string vendorApplication, string vendorVersion)
        {
            var briritorOfxParams = new BriritorOfxParams();
            // Proxy address and credentials come from the platform proxy when it is initialized.
            // Otherwise they are read from the WinHttpProxy section of the local config file, each
            // defaulting to an empty string.
            if (_proxySettings.IsInitialized)
            {
                briritorOfxParams.HttpProxy = _proxySettings.GetFullProxyIp();
                briritorOfxParams.HttpProxyUser = _proxySettings.ProxyUser;
                briritorOfxParams.HttpProxyPassword = _proxySettings.ProxyPassword;
            }
            else
            {
                briritorOfxParams.HttpProxy = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", "", @".\isclnt.config.txt");
                briritorOfxParams.HttpProxyUser = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", "", @".\isclnt.config.txt");
                briritorOfxParams.HttpProxyPassword = SpecificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", "", @".\isclnt.config.txt");
            }
            
            // The per-bank section is named by bankId. ToUpper makes the flag case-insensitive, so
            // "y" becomes "Y" and turns on the override. The overriding URL defaults to an empty
            // string when the key is missing, while an absent flag defaults to "N" and keeps the
            // built-in URL.
            bool overwriteDefaultUrl = SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OverwriteParameters", "N", @".\isclnt.config.txt").ToUpper() == "Y";
            // The unqualified BriritorOfxConstants resolves to the class in this Version211
            // namespace, so the default URL is the version-specific one.
            briritorOfxParams.Url = overwriteDefaultUrl ? SpecificPlatform.ConfigManager.GetProfileValue(bankId, "URL", "", @".\isclnt.config.txt") : BriritorOfxConstants.URL;

            // The user agents are fully qualified because an unqualified name would find the
            // Version211 constants class first, and that class has no access key user agent.
            briritorOfxParams.UserAgent = isAccessKey ? global::Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.BriritorOfxConstants.USER_AGENT_ACCESS_KEY : global::Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.BriritorOfxConstants.USER_AGENT;
            // The vendor and language values are copied unchanged from the constructor arguments.
            briritorOfxParams.VendorApplication = vendorApplication;
            briritorOfxParams.VendorVersion = vendorVersion;
            briritorOfxParams.LanguageCode = languageCode;
            return briritorOfxParams;
        }

        #endregion
        //***************************************************************************************************************
    }
}
