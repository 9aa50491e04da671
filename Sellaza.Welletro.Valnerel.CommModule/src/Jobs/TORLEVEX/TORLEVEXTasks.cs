/*
 * Holds the login session for the job. The constructor picks the base URL from the contract's bank
 * ID, reads debug override parameters, and lets a non-empty override host replace that URL.
 * LoginTask asks the user for credentials when either is missing and chooses a key-pair or
 * password login provider depending on whether the contract has a secret key. On success it
 * records the logged-in flag and the session cookies that the job hands to each handler.
 * LogoutTask signs out through the provider that logged in, so it needs a prior LoginTask.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Threading.Tasks;
using System;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login;
using Sellaza.Welletro.Valnerel.CommModule.Jobs;
using XHelper.ServiceContracts;
using System.Net;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX
{
    public class TORLEVEXTasks : BaseService, IUserInputHandler
    {
        private DialogManager _dialogManager;
        private FileManager _fileManager;
        private TORLEVEXContractDTO _torlevexContract;
        private BatchLogDTO _batchLog;
        /// <summary>
        /// Cookies from the last successful login; null until one succeeds.
        /// </summary>
        private CookieCollection _sessionCookies;
        /// <summary>
        /// Provider chosen in LoginTask and reused by LogoutTask.
        /// </summary>
        private ILLBLogin _LoginllbManager;
        private string _languageCode;
        private string _baseUrl;
        protected ProxySettings _proxySettings;
        /// <summary>
        /// True only between a successful login and the next logout.
        /// </summary>
        private bool _loggedIn;

        protected Contracts.OverrideParameters _debugParameters;

        public DialogManager RootDialogManager { get { return _dialogManager; } }
        public string BaseUrl { get { return _baseUrl; } }

        public CookieCollection SessionCoookies
        {
            get
            {
                return _sessionCookies;
            }
        }
        public Contracts.OverrideParameters DebugParameters { get => _debugParameters; }
        public TORLEVEXTasks(IValnerelLogManager valnerelLogger, LogType logType, IValnerelIntraService valnerelIntraService, TORLEVEXContractDTO contract, BatchLogDTO batchLog, IHelperManager specificPlatform, string languageCode)
          : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _languageCode = languageCode;
            _torlevexContract = contract;
            _batchLog = batchLog;
            this._fileManager = new FileManager(this.SpecificPlatform, this.ValnerelIntra, this.ValnerelLogger, this.LogType);
            this._dialogManager = new DialogManager(this.ValnerelIntra, this.ValnerelLogger);
            _languageCode = languageCode;

            // Needs _torlevexContract set above. It runs before the overrides are read so that a
            // non-empty override host can replace the URL it sets.
            initBaseUrl();
            _debugParameters = new Contracts.OverrideParameters();
            // Fills _debugParameters for the two listed bank IDs; the download handlers receive
            // this object through DebugParameters.
            readOverrideParameters(new string[] { "8800", "8731" }, _torlevexContract, _debugParameters);
            // A non-empty override host replaces the base URL.
            if (!string.IsNullOrEmpty(_debugParameters.Fqdn))
            {
                _baseUrl = _debugParameters.Fqdn;
            }
            _proxySettings = new ProxySettings(specificPlatform);

        }

        public Task<short> SelectUserChoiceTask(string[] inputStrings, Guid batchLogId, string propertyName = "UserIndex", string label = "Select user")
        {
            throw new NotImplementedException();
        }

        public bool LoggedIn
        {
            get
            {
                return _loggedIn;
            }
        }

        /// <summary>
        /// Bank ID 8731 selects the first host; every other value selects the second.
        /// </summary>
        protected void initBaseUrl()
        {
            if (_torlevexContract.Contract.BankId == "8731")
            {
                _baseUrl = "https://secure.banklinth.ch";
            }
            else
            {
                _baseUrl = "https://secure.torlevex.li";
            }
        }

        public string GetLanguageCode()
        {
            return _languageCode;
        }

        public async Task<ExeResult> LoginTask(LoginRequest request, BatchLogItemDTO blItem)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request), "LoginRequest is mandatory parameter!");
            }
            // The start time is stamped before any prompt, so a cancelled prompt still leaves the
            // item marked as started.
            blItem.StartedAt = new DateTime?(DateTime.Now);

            // Passed to the credential dialog as the first attempt; this method makes no retries.
            int loginAttempt = 0;

            if (string.IsNullOrEmpty(request.password) || string.IsNullOrEmpty(request.username))
            {
                // If the user cancels, no login is attempted and the job ends as cancelled by the
                // user.
                if (!await getUserCredentials(request, loginAttempt))
                {
                    return await new CommResultsHandler(ValnerelLogger, LogType).processCanceledByUser();
                }
            }

            // The provider is chosen after the credentials are settled, so it always receives the
            // final request contents.
            _LoginllbManager = this.getLoginProvider();
            AuthenticatedResult authResult = await _LoginllbManager.ExecuteLogin(request, blItem);
            // On a failed login the flag and cookies keep their previous values.
            if (authResult.ExecutionResult.Status == ExeStatus.IspContinue)
            {
                _loggedIn = true;
                _sessionCookies = authResult.SessionCookies;
            }
            return authResult.ExecutionResult;
        }

        public async Task LogoutTask()
        {
            await _LoginllbManager.Logout();
            _loggedIn = false;
        }

        /// <summary>
        /// Shows the credential dialog and copies the answer into the request. It returns false on
        /// cancel and throws when the dialog returns null; after a real answer the batch log is set
        /// back to RUNNING.
        /// </summary>
        protected async Task<bool> getUserCredentials(LoginRequest request, int loginAttempt, string lastLoginErrMsg = "")
        {
            bool bOk_ = true;
            UserCredentialResponse response = await _dialogManager.GetUserIdAndPasswordTask(LogType, loginAttempt, lastLoginErrMsg, _torlevexContract.Contract, _batchLog);
            if (response == null)
            {
                await ValnerelLogger.FatalTask(LogType, "UserCredentialResponse is NULL!");
                throw new Exception("UserCredentialResponse is NULL!");
            }
            await ValnerelLogger.DebugTask(LogType, "User response received: UserCredentialResponse.IsCanceled = \"{0}\"", new object[1]
            {
                response.IsCanceled
            });
            if (!response.IsCanceled)
            {
                request.username = response.UserId;
                request.password = response.Password;

                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, DataContracts.ExecStateDTO.RUNNING, _batchLog, ValnerelIntra, ValnerelLogger);
            }
            else
            {
                bOk_ = false;
                await ValnerelLogger.DebugTask(LogType, "User input was cancelled");
            }

            return bOk_;
        }

        protected async Task<bool> postUserCredetials(LoginRequest request)
        {
            return false;
        }


        /// <summary>
        /// Hides the base method and only forwards to it.
        /// </summary>
        protected new void readOverrideParameters(string[] bankList, TORLEVEXContractDTO contract, Contracts.OverrideParameters debugParams)
        {
            base.readOverrideParameters(bankList, contract, debugParams);
        }

        /// <summary>
        /// A non-empty SecretKey selects key-pair login; otherwise username and password login is
        /// used. Both providers get the current base URL, so an override host applies to login as
        /// well.
        /// </summary>
        protected ILLBLogin getLoginProvider()
        {
            if (!string.IsNullOrEmpty(_torlevexContract.SecretKey))
            {
                return new KeyPairLoginManager(_torlevexContract, ValnerelIntra, ValnerelLogger, LogType, SpecificPlatform, _batchLog, _languageCode, string.Empty, string.Empty, _baseUrl);
            }

            return new LoginManager(_torlevexContract, ValnerelIntra, ValnerelLogger, LogType, SpecificPlatform, _batchLog, _languageCode, string.Empty, string.Empty, _baseUrl);
        }
    }
}
