/*
 * Runs the key-pair login as a chain of step objects. ExecuteLogin copies the user name and
 * password into the shared contract and starts with InitiateKeyPairStep. It then keeps calling
 * ExecuteStep on whatever step the previous call returned, until a step reports IsLoginComplete or
 * null comes back. Every step reads its base URL, contract, HTTP helper and error handlers from
 * this manager, so the manager is the state all steps share. A completed DeviceTokenCheck supplies
 * the session cookies, and a null step becomes a general login error. Logout deletes the
 * authentication resource on the same base URL.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login
{
    public class KeyPairLoginManager : CommResultsHandler, ILLBLogin
    {
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IHelperManager _specificPlatform;
        private readonly String _swCode;
        private readonly String _swVersion;
        private readonly String _languageCode;

        private readonly TORLEVEXDialogManager _dialogManager;
        private TORLEVEXContractDTO _contract;
        private BatchLogDTO _batchLog;

        private string _baseUrl;

        public IValnerelIntraService IntraService
        {
            get { return _valnerelIntraService; }
        }

        public IHelperManager HelperManager
        {
            get { return _specificPlatform; }
        }

        public IValnerelLogManager LogManager
        {
            get { return base._logManager; }
        }

        public LogType ManagerLogType
        {
            get { return base._logType; }
        }

        public String SoftwareCode
        {
            get { return _swCode; }
        }

        public String SoftwareVersion
        {
            get { return _swVersion; }
        }

        public TORLEVEXDialogManager DialogManager
        {
            get { return _dialogManager; }
        }

        public TORLEVEXContractDTO TORLEVEXContract
        {
            get { return _contract; }
        }

        public BatchLogDTO BatchLog
        {
            get { return _batchLog; }
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
        }

        /// <summary>
        /// baseUrl is stored unchanged, and each step appends its relative action URL to it. A base
        /// ending in '/' would therefore give '//login/...' in every step URL.
        /// </summary>
        public KeyPairLoginManager(TORLEVEXContractDTO torlevexContract, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, BatchLogDTO batchLog, String languageCode, String getSwCode, String getSwVersion, string baseUrl)
            : base(valnerelLogger, logType)
        {
            _valnerelIntraService = valnerelIntraService;
            _specificPlatform = specificPlatform;
            _languageCode = languageCode;
            _swCode = getSwCode;
            _swVersion = getSwVersion;
            _batchLog = batchLog;
            _contract = torlevexContract;
            _baseUrl = baseUrl;
            _dialogManager = new TORLEVEXDialogManager(_valnerelIntraService, specificPlatform, valnerelLogger, logType, _batchLog, null, new DialogManager(valnerelIntraService, valnerelLogger));
        }

        /// <summary>
        /// Writes the user name and password into the shared contract before the steps run, because
        /// the steps read their credentials from TORLEVEXContract and not from the request.
        /// </summary>
        public async Task<AuthenticatedResult> ExecuteLogin(LoginRequest torlevexLoginRequest, BatchLogItemDTO batchLogItem)
        {
            // These writes change the contract object the caller passed in, and they remain on it
            // after the login ends.
            _contract.Contract.Number = torlevexLoginRequest.username;
            _contract.Password = torlevexLoginRequest.password;

            AuthenticatedResult result_ = null;
            //
            // Step 1 : Post initiation
            // 
            ILoginStep loginStep_ = new InitiateKeyPairStep(this);
            // The loop has no iteration limit; it depends on each step returning a successor,
            // itself marked complete, or null. DeviceTokenCheck sets the complete flag on success,
            // and none of InitiateKeyPairStep, DeviceTokenSelectLoginStep or KeyPairChallengeStep
            // sets it.
            while (!loginStep_.IsLoginComplete)
            {
                loginStep_ = await loginStep_.ExecuteStep();
                if (loginStep_ == null)
                {
                    break;
                }
            }

            if (loginStep_ == null)
            {
                // The ExecutionResult is the one processGeneralError builds from the
                // TORLEVEX_LoginError resource text.
                result_ = new AuthenticatedResult { ExecutionResult = await processGeneralError(StringResource.TORLEVEX_LoginError) };
                return result_;
            }
            // If the completing step is not a DeviceTokenCheck, the as-cast gives null, and the
            // method returns a null result.
            DeviceTokenCheck authenticationStep_ = loginStep_ as DeviceTokenCheck;
            if (authenticationStep_ != null)
            {
                // will always succed for non failure !
                result_ = new AuthenticatedResult();
                result_.SessionCookies = authenticationStep_.AuthenticationCookies;
                // Passing 200 here matches the check response, because DeviceTokenCheck completes
                // only inside its 200 branch.
                result_.ExecutionResult = await processContinue("Login completed", (int)System.Net.HttpStatusCode.OK);
            }
            return result_;
        }

        /// <summary>
        /// Sends a DELETE to the authentication resource without logging. An exception from Delete
        /// propagates to the caller.
        /// </summary>
        public async Task Logout()
        {
            string url_ = _baseUrl + "/login/thirdparty/authentication/";
            await _specificPlatform.HttpWebRequest.Delete(url_);
        }
    }
}
