/*
 * Runs a login handshake against a remote banking endpoint using HTTPS form posts and turns the
 * outcome into an ExeResult for the calling job. The public LoginTask takes credentials from the
 * contract or from a dialog, posts the login, and may post a contract selection. It may then ask
 * the user for a second code and post it to one of two next-code endpoints, chosen by the
 * contract's auth method. Every private command posts through PostTask, stamps
 * sharedData.LastCall, checks GetGeneralResult, and only on success parses GetServerAnswer for the
 * NextUrlCode that steers the next step. LogoutTask posts a single logout request and only logs
 * the result.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;
using ExeStatus = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.ExeStatus;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.Login
{
    /// <summary>
    /// Each call to LoginTask or LogoutTask is independent; session continuity between requests
    /// rests on the shared SessionSharedData and on whatever PostTask keeps in the base service.
    /// </summary>
    public class LoginManager : SobacoBaseService
    {
        // GetServerAnswer reports a successful server answer as result code 0.
        private const int OK = 0;
        /// <summary>
        /// Used for both user prompts: the user ID and password dialog and the second-code dialog.
        /// </summary>
        private readonly DialogManager _dialogManager;

        /// <summary>
        /// All dependencies except the dialog manager are handed to the base service, which
        /// supplies ValnerelLogger, LogType, SobacoParams, ValnerelIntra and PostTask.
        /// </summary>
        public LoginManager(IHelperManager specificPlatform,
                            IValnerelLogManager valnerelLogger,
                            LogType logType,
                            DialogManager dialogManager,
                            IValnerelIntraService valnerelIntra,
                            SobacoParams sobacoParams)
            : base(valnerelIntra, specificPlatform, valnerelLogger, logType, sobacoParams, null)
        {
            _dialogManager = dialogManager;
        }

        public async Task<ExeResult> LoginTask(SobacoContractDTO contract, BatchLogDTO batchLog, SessionSharedData sharedData)
        {
            // A fresh GUID per call ties together every log line of one login attempt, and it is
            // passed on to each PostTask.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType,
                $"LogGuid = \"{logGuid}\" Entered LoginManager.LoginTask: BatchLogDTO.Id = \"{batchLog.Id}\" SobacoContractDTO.Number = \"{contract.Contract.Number}\"");

            ExeResult exeResult = new ExeResult();

            // The dialog is shown only if either value is empty; when it is, both values are
            // replaced by the dialog's answer, so a stored user ID with an empty password is also
            // re-entered.
            string userId = contract.UserId;
            string password = contract.Password;

            // If either pin or user is empty: get the user ID and password from the user
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userId))
            {
                UserCredentialResponse response = await GetUserIdAndPasswordFromUITask(logGuid, string.Empty, batchLog, contract);
                // A null dialog answer is treated like a cancel; by this point
                // GetUserIdAndPasswordFromUITask has already set the batch log to Canceled.
                if (response == null || response.IsCanceled)
                {
                    await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"Session cancelled by the user.\"");
                    exeResult.Status = ExeStatus.IspTerminate;
                    exeResult.Result.ResultCode = (int) UsrCodes.Cancelled;
                    exeResult.Result.ResultDescription = "Session cancelled by the user.";
                    return exeResult;
                }

                password = response.Password;
                userId = response.UserId;
            }
            
            // Calls the private overload, which does the HTTP login and returns the parsed server
            // answer.
            Response commResponse = await LoginTask(logGuid, contract.Contract.Number, userId, password, contract.Contract.AuthMethod.Type, sharedData);

            // The code and description are copied before the status is decided, so the caller sees
            // the server's failure reason together with IspFatalError.
            exeResult.Result.ResultCode = commResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = commResponse.Result.ResultDescription;

            if (commResponse.Result.ResultCode != OK)
            {
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            // if more than one contract found; select the required one
            if (commResponse.Result.ResultCode == OK && commResponse.NextUrlCode == (int) NextUrlCode.NUC_CONTRACT_SELECTION)
            {
                // The selection response replaces commResponse, so if selection fails the code
                // dialog is skipped and the method ends in the failure branch below.
                commResponse = await SelectContractTask(logGuid, contract.Contract.Number, sharedData);
            }

            //  check if nextUrlCode is being: 
            // - 1 (nextCode with matrixTan or 
            // - 4 mTAN for eBanking -  mobile code (dialog)            

            if (commResponse.Result.ResultCode == OK && 
                (commResponse.NextUrlCode == (int) NextUrlCode.NUC_NEXT_CODE || commResponse.NextUrlCode == (int) NextUrlCode.NUC_NUMBER_NEXT_CODE))
            {
                // The header is the dialog text: an SMS-code prompt for MTAN and the literal
                // RSAKEY for any other method.
                string header = contract.Contract.AuthMethod.Type == AuthModeDTO.MTAN
                    ? "Bitte geben Sie den mTAN ab SMS ein."
                    : "RSAKEY";

                // Post the pin dialog to the UI.
                CodeResponse codeResponse = await _dialogManager.GetCodeTask(QuestionType.MatrixTan, contract.Contract, batchLog, header, Guid.Empty);

                // If pin is empty: cancel the transaction.
                if (codeResponse == null || codeResponse.IsCanceled)
                {
                    // A null answer and a cancel differ only in the logged text; both end the
                    // session with IspTerminate.
                    await ValnerelLogger.ErrorTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"{(codeResponse == null ? "PIN not received!" : "Session canceled by the user!")}\"");
                    exeResult.Status = ExeStatus.IspTerminate;
                    exeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                    exeResult.Result.ResultCode = 99;
                    return exeResult;
                }

                // MTAN codes go to mobileNextToken and every other auth method goes to
                // loginNextCodeCC; isCancel is false, so no exitApplication field is sent.
                if (contract.Contract.AuthMethod.Type == AuthModeDTO.MTAN)
                {
                    commResponse = await MobileNextToken(logGuid, codeResponse.Code, false, contract.Contract.Number, sharedData);
                }
                else
                {
                    commResponse = await LoginNextCode(logGuid, codeResponse.Code, false, contract.Contract.Number, sharedData);
                }
            }

            // These values come from the last request made, which can be the login itself, the
            // contract selection or the code step.
            exeResult.Result.ResultDescription = commResponse.Result.ResultDescription;
            exeResult.Result.ResultCode = commResponse.Result.ResultCode;

            // Success needs both result code 0 and NextUrlCode NUC_SUCCESS. For example, a code-0
            // answer that asks for contract selection a second time still ends as IspFatalError.
            if (commResponse.Result.ResultCode == OK && commResponse.NextUrlCode == (int) NextUrlCode.NUC_SUCCESS)
            {
                await ValnerelLogger.InfoTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"Login successful\"");
                exeResult.Status = ExeStatus.IspContinue;
            }
            else
            {
                await ValnerelLogger.InfoTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"Login failed\"");
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            return exeResult;
        }

        /// <summary>
        /// Posts confirm=OK to the logout endpoint and updates LastCall; nothing is returned, so
        /// the caller gets no outcome.
        /// </summary>
        public async Task LogoutTask(SessionSharedData sharedData)
        {
            Response response = new Response();

            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Entered LoginManager.LogoutTask");

            string data = "confirm=OK";
            string url = $"https://{SobacoParams.Url}/controlCC/logout";

            CommResponse commRes;
            commRes = await PostTask(logGuid, url, data);
            sharedData.LastCall = DateTime.Now;

            if (response.Result.ResultCode != OK)
            {
                await ValnerelLogger.FatalTask(LogType, $"LogGuid = \"{logGuid}\" Exception in LoginManager.LogoutTask: " +
                                                   $"ResultCode = \"{response.Result.ResultCode}\" ResultDescription = \"{response.Result.ResultDescription}\"");
            }

            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Exit LoginManager.LogoutTask: " +
                                               $"ResultCode = \"{commRes.Result.ResultCode}\" ResultDescription = \"{commRes.Result.ResultDescription}\"");
        }

        #region Commands

        /// <summary>
        /// Builds the login form, posts it and returns either the general error result or the
        /// parsed server answer.
        /// </summary>
        private async Task<Response> LoginTask(string logGuid, string contract, string userId, string password, AuthModeDTO authMode, 
                                               SessionSharedData sharedData)
        {
            Response response = new Response();

            // Only MTAN maps to the mobile token type; every other auth mode is sent as hard.
            string tokenType = authMode == AuthModeDTO.MTAN
                ? "mobile"
                : "hard";

            string secureId = string.Empty;

            // The user ID and password are escaped with Uri.EscapeDataString, so characters such
            // as & or = in a password cannot split the form fields; secureID is always sent empty.
            string data = $"username={Uri.EscapeDataString(userId)}&password={Uri.EscapeDataString(password)}&tokenType={tokenType}&secureID={secureId}&mainLanguage={SobacoParams.LanguageCode}&portalFilter=true";
            string url = $"https://{SobacoParams.Url}/controlCC/login";

            CommResponse commRes;
            {
                commRes = await PostTask(logGuid, url, data);
                // LastCall is stamped after every post, whether or not the server reports success.
                sharedData.LastCall = DateTime.Now;
            }

            // The general result is checked first, and GetServerAnswer runs only when it is 0, so
            // a failed response is returned without a NextUrlCode being read.
            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != OK)
            {
                return response;
            }

            // The contract number is passed along so the parser can match the answer to this
            // contract.
            response = GetServerAnswer(commRes.Data, contract);
            return response;
        }

        /// <summary>
        /// Sends the SMS code. With isCancel set, exitApplication=cancel is appended; every call in
        /// this class passes false.
        /// </summary>
        private async Task<Response> MobileNextToken(string logGuid, string nextCode, bool isCancel, string contract, SessionSharedData sharedData)
        {
            Response response = new Response();
            string data = $"nextCode={nextCode}";
            if (isCancel)
            {
                data += "&exitApplication=cancel";
            }

            string url = $"https://{SobacoParams.Url}/controlCC/mobileNextToken";

            CommResponse commRes;
            {
                commRes = await PostTask(logGuid, url, data);
                sharedData.LastCall = DateTime.Now;
            }

            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != OK)
            {
                return response;
            }

            response = GetServerAnswer(commRes.Data, contract);
            return response;
        }

        /// <summary>
        /// Has the same shape as MobileNextToken but posts to the hardware-token code endpoint.
        /// </summary>
        private async Task<Response> LoginNextCode(string logGuid, string nextCode, bool isCancel, string contract, SessionSharedData sharedData)
        {
            Response response = new Response();

            string data = $"nextCode={nextCode}";
            if (isCancel)
            {
                data += "&exitApplication=cancel";
            }

            string url = $"https://{SobacoParams.Url}/controlCC/loginNextCodeCC";

            CommResponse commRes;
            {
                commRes = await PostTask(logGuid, url, data);
                sharedData.LastCall = DateTime.Now;
            }

            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != OK)
            {
                return response;
            }

            response = GetServerAnswer(commRes.Data, contract);
            return response;
        }

        /// <summary>
        /// Posts the contract number so the server can pick one contract when a login matched
        /// several.
        /// </summary>
        private async Task<Response> SelectContractTask(string logGuid, string contract, SessionSharedData sharedData)
        {
            Response response = new Response();

            string data = $"contract={contract}";
            string url = $"https://{SobacoParams.Url}/controlCC/contract";

            CommResponse commRes;
            {
                commRes = await PostTask(logGuid, url, data);
                sharedData.LastCall = DateTime.Now;
            }

            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != OK)
            {
                return response;
            }

            response = GetServerAnswer(commRes.Data, contract);
            return response;
        }

        #endregion

        /// <summary>
        /// Shows the credential dialog and records the user's choice in the batch log before
        /// returning the raw answer.
        /// </summary>
        private async Task<UserCredentialResponse> GetUserIdAndPasswordFromUITask(string logGuid, string dialogText, BatchLogDTO batchLog, SobacoContractDTO contract)
        {
            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Entered LoginManager.GetUserIdAndPasswordFromUITask");

            UserCredentialResponse response = await _dialogManager.GetUserIdAndPasswordTask(LogType, 1, dialogText, contract.Contract, batchLog);

            if (response == null)
            {
                await ValnerelLogger.FatalTask(LogType, $"LogGuid = \"{logGuid}\" Message = \"UserCredentialResponse is NULL!\"");
            }
            else
            {
                await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" User response received: UserCredentialResponse.IsCanceled = \"{response.IsCanceled}\"");
            }

            // A real answer sets the batch log to Running, while a null or cancelled answer sets
            // it to Canceled, so the job state is updated before LoginTask reacts.
            if (response != null && !response.IsCanceled)
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.Running, batchLog, ValnerelIntra, ValnerelLogger);
            }
            else
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.Canceled, batchLog, ValnerelIntra, ValnerelLogger);
            }

            await ValnerelLogger.DebugTask(LogType, $"LogGuid = \"{logGuid}\" Exit LoginManager.GetUserIdAndPasswordFromUITask");
            return response;
        }
    }
}
