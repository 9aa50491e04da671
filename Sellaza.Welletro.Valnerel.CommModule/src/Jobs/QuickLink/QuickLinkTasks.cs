/*
 * Holds the QuickLink login session for one job: the contract, the cookies from a successful
 * login, and the override parameters. The constructor reads the override parameters for a fixed
 * list of bank codes, then hands them to the LoginManager to set its base URL. ExecuteLogin uses
 * the contract number and password, asks the user through the dialog manager when either is
 * missing, and on success keeps the session cookies and sets IsLoggedIn. The job and its session
 * handlers read SessionCookies and OverrideParams after login, and ExectuteLogout hands the
 * cookies back to the LoginManager.
 */
using System.Net;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using System.Threading.Tasks;
using System;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink
{



    public class QuickLinkTasks : BaseService, IUserInputHandler
    {
        private DialogManager _dialogManager;
        private FileManager _fileManager;
        private QuickLinkContractDTO _qlContract;
        private BatchLogDTO _batchLog;

        /// <summary>
        /// Null until ExecuteLogin succeeds. It is replaced only by a later successful login.
        /// </summary>
        private CookieCollection _sessionCookies;
        private LoginManager _LoginbManager = null;
        private string _languageCode;
        public CookieCollection SessionCookies
        {
            get => _sessionCookies;
        }
        private bool _loggedIn = false;
        public bool IsLoggedIn
        {
            get => _loggedIn;
        }
        protected QuickLinkOverrideParameters _overrideParams;

        public QuickLinkOverrideParameters OverrideParams
        {
            get => _overrideParams;
        }



        public QuickLinkTasks(IValnerelLogManager valnerelLogger, LogType logType, IValnerelIntraService valnerelIntraService, QuickLinkContractDTO contract, BatchLogDTO batchLog, XHelper.ServiceContracts.IHelperManager specificPlatform, string languageCode)
        : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _languageCode = languageCode;
            _qlContract = contract;
            _batchLog = batchLog;
            _fileManager = new FileManager(SpecificPlatform, ValnerelIntra, ValnerelLogger, LogType);
            _dialogManager = new DialogManager(ValnerelIntra, ValnerelLogger);
            _languageCode = languageCode;


            _LoginbManager = new LoginManager(_qlContract, valnerelIntraService, valnerelLogger,
                         logType, specificPlatform, _batchLog,
                         "de", string.Empty, string.Empty);

            _overrideParams = new QuickLinkOverrideParameters();
            // Must run before SetBaseUrl, so that the LoginManager sees the overrides, including
            // the extra values read in readOverrideParameters below.
            readOverrideParameters(new string[] { "790", "8307", "8396" }, contract, _overrideParams);
            _LoginbManager.SetBaseUrl(_overrideParams);
        }

        /// <summary>
        /// This method delivery only in bank specific modules!
        /// </summary>
        public System.Threading.Tasks.Task<short> SelectUserChoiceTask(string[] inputStrings, Guid batchLogId, string propertyName, string label)
        {
            throw new NotImplementedException();
        }

        public async Task<ExeResult> ExecuteLogin(BatchLogItemDTO item)
        {
            // A null result means the login should go ahead. It is set early only when the user
            // cancels the credential prompt.
            ExeResult result_ = null;
            await ValnerelLogger.DebugTask(LogType, "Entered QuickLinkTasks.ExecuteLogin");
            var request_ = new LoginRequest()
            {
                vertrag = _qlContract.Contract.Number,
                passwort = _qlContract.Password
            };

            // If either value is missing, the user is asked for both (attempt 0, no previous error
            // message), and both request fields are overwritten with the user's answer.
            if (string.IsNullOrEmpty(request_.vertrag) || string.IsNullOrEmpty(request_.passwort))
            {
                var userResp = await getUserCredentials(request_, 0, string.Empty);
                if (userResp.IsCanceled)
                {
                    result_ = await _LoginbManager.processGeneralError("Problem with getting user credentials - cancelled.", null);
                }
                else
                {
                    request_.vertrag = userResp.UserId;
                    request_.passwort = userResp.Password;
                }
            }

            if (result_ == null)
            {
                var authResp_ = await _LoginbManager.ExecuteLogin(request_,item);
                result_ = authResp_.ExecutionResult;
                // Only a successful login changes the stored cookies and the logged-in flag. A
                // failed login leaves both as they were.
                if (authResp_.ExecutionResult.Status == ExeStatus.IspOk)
                {
                    _sessionCookies = authResp_.SessionCookies;
                    _loggedIn = true;
                }
            }

            return result_;
        }


        protected async Task<UserCredentialResponse> getUserCredentials(LoginRequest request, int loginAttempt, string lastLoginErrMsg)
        {
            // A null response is treated as fatal and thrown, so callers only ever see a response
            // they can test for IsCanceled.
            UserCredentialResponse response = await _dialogManager.GetUserIdAndPasswordTask(LogType, loginAttempt, lastLoginErrMsg, _qlContract.Contract, _batchLog);

            if (response == null)
            {
                await ValnerelLogger.FatalTask(LogType, "UserCredentialResponse is NULL!");
                throw new Exception("UserCredentialResponse is NULL!");
            }

            await ValnerelLogger.DebugTask(LogType, "User response received: UserCredentialResponse.IsCanceled = \"{0}\"", response.IsCanceled);

            if (!response.IsCanceled)
            {
                // The batch log goes back to IN_PROGRESS only when the user supplied credentials.
                // A cancel leaves its state as it is.
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.IN_PROGRESS, _batchLog, ValnerelIntra, ValnerelLogger);
            }
            else
            {
                await ValnerelLogger.DebugTask(LogType, "User input was cancelled");
            }
            return response;
        }

        /// <summary>
        /// The base method fills the common override values. The cast requires the caller to pass a
        /// QuickLinkOverrideParameters, which the constructor does.
        /// </summary>
        protected override void readOverrideParameters(string[] banks, ContractBaseDTO contract, OverrideParameters parameters)
        {
            base.readOverrideParameters(banks, contract, parameters);

            if (parameters.Initialized)
            {
                // A relative path, so the file is resolved against the process's current working
                // directory. Each missing key yields an empty string.
                string _credManagerFile = @".\isclnt.config.txt";

                // Load 3 additional parameters from isclnt.config.txt
                QuickLinkOverrideParameters localParams = (QuickLinkOverrideParameters)parameters;
                localParams.IBAN = SpecificPlatform.ConfigManager.GetProfileValue(localParams.Section, "IBAN", string.Empty, _credManagerFile);
                localParams.Copies = SpecificPlatform.ConfigManager.GetProfileValue(localParams.Section, "Copies", string.Empty, _credManagerFile);
                localParams.BankID = SpecificPlatform.ConfigManager.GetProfileValue(localParams.Section, "BankId", string.Empty, _credManagerFile);
            }
        }

        public async Task ExectuteLogout()
        {
            // Passes null if no login has succeeded yet.
            await _LoginbManager.Logout(_sessionCookies);
        }

        public string GetLanguageCode()
        {
            return _languageCode;
        }


    }
}
