/*
 * Runs a two-step online-banking login against one of two bank server types, 3 or 4. The first
 * step posts the contract number and password. The second step posts a TAN or grid-card code, and
 * sometimes a new password as well. LoginTask drives a do/while loop around a shared
 * LoginCodeContext. Each pass sends one request and then lets HandleResponseCode turn the bank's
 * result code into retry flags and a final ExeStatus. When credentials or codes are missing,
 * DialogManager asks the user for them, and BatchLogUtil records each dialog outcome and the end
 * of user interaction in the batch log. The Post2Bank methods build the HTTP form bodies, and the
 * Get*Response methods read ErrorCode, StatusMsg and the challenge out of the returned XML.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.mTanGridCard;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login
{
    /// <summary>
    /// Login with contract number and password followed by a TAN / code (mTAN or grid card).
    /// </summary>
    public class SellazaLoginCode : SellazaLoginBase
    {
        /// <summary>
        /// BatchLogUtil receives this service on every batch-log state change, and the dialog
        /// manager is built from it.
        /// </summary>
        private IValnerelIntraService _valnerelIntra;

        /// <summary>
        /// Created once per instance, and used for every user prompt: credentials, code and new
        /// password.
        /// </summary>
        private readonly DialogManager _dialogManager;

        /// <summary>
        /// Sent as the lang= pair that opens every step-1 request body.
        /// </summary>
        private string _languageCode;
        private string _vendorVersion;
        private string _vendorApplication;

        /// <summary>
        /// Keeps the collaborators and the vendor strings, and builds the dialog manager from the
        /// same service and logger. The ebanking parameters go to the base class and are read later
        /// through EbankingParams, for example ServerType, Fqdn and the proxy settings.
        /// </summary>
        public SellazaLoginCode(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger,
            LogType logType, 
            string languageCode, 
            string vendorApplication, 
            string vendorVersion, 
            SellazaEbankingParams ebankingParams) 
            : base(ebankingParams, valnerelLogger, logType, specificPlatform)
        {
            _valnerelIntra = valnerelIntra;
            _languageCode = languageCode;
            _vendorVersion = vendorVersion;
            _vendorApplication = vendorApplication;
            _dialogManager = new DialogManager(valnerelIntra, valnerelLogger);
        }

        /// <summary>
        /// Gets its result by running the login loop until a handled response stops it. Only result
        /// codes 0 and 4 leave the loop with IspContinue. A cancelled dialog returns IspTerminate.
        /// A rejected auth mode, the third failed attempt or any unknown code returns
        /// IspFatalError. result.NewPassword is filled only when a password change succeeded.
        /// </summary>
        public async Task<SellazaLoginCodeResult> LoginTask(string logGuid, string password, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto)
        {
            SellazaLoginCodeResult result = new SellazaLoginCodeResult();

            #region Check mandatory input

            if (contractDetailDto == null)
            {
                throw new ArgumentNullException("contractDetailDto", "ContractDetailDTO is mandatory parameter!");
            }

            if (batchLogDto == null)
            {
                throw new ArgumentNullException("batchLogDto", "BatchLogDTO is mandatory parameter!");
            }

            #endregion

            // RetryLogin starts true so the loop runs at least once. UserId comes from the
            // contract number and may later be replaced by dialog input.
            LoginCodeContext context = new LoginCodeContext
            {
                RetryLogin = true,
                IsStep1Passed = false,
                Password = password,
                UserId = contractDetailDto.Number,
                ContractDetail = contractDetailDto,
                BatchLog = batchLogDto,
                LastLoginErrorMessage = string.Empty
            };

            // This starts from the original arguments and is set once the bank rejects step 1. When
            // set, the user is prompted for both on every step-1 attempt, including retries.
            bool isCredentialLack = String.IsNullOrEmpty(password) || String.IsNullOrEmpty(contractDetailDto.Number);

            do
            {
                // LoginAttemptNo counts step-1 requests only. It is the value that the code-1
                // handling compares against 3.
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" LoginAttemptNo = \"{1}\"  IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);

                #region Process step 1 - Login with contract and password

                // Both fields are cleared on each pass, so a stale code from the previous pass
                // never reaches HandleResponseCode.
                context.ResponseCode = 0;
                context.ResultDescription = String.Empty;

                if (!context.IsStep1Passed)
                {
                    await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" IsCredentialLack = \"{1}\"", logGuid, isCredentialLack);
                    if (isCredentialLack)
                    {
                        // The last error text from the bank is passed as the dialog text. It stays
                        // empty until a step-1 failure stores one.
                        UserCredentialResponse userCredentialResponse = await GetContractAndPasswordTask(logGuid, context, context.LastLoginErrorMessage);
                        if(userCredentialResponse == null || userCredentialResponse.IsCanceled)
                        {
                            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"", logGuid);
                            result.ExeResult.Status = ExeStatus.IspTerminate;
                            result.ExeResult.Result.ResultDescription = "Session cancelled by the user.";
                            return result;
                        }

                        // The dialog values replace the context credentials. The password and
                        // contract arguments of LoginTask themselves are not changed.
                        context.Password = userCredentialResponse.Password;
                        context.UserId = userCredentialResponse.UserId;
                    }
                    
                    Login1Response loginContractPwdResponse = await LoginWithContractAndPasswordTask(logGuid, _vendorApplication, _vendorVersion, context.UserId, context.Password);

                    // Incremented only after a step-1 request is actually sent. Example: three
                    // code-1 rejections take the count to 1, 2 and 3, and the third one ends the
                    // login as fatal.
                    context.LoginAttemptNo++;
                    context.ResponseCode = loginContractPwdResponse.Result.ResultCode;
                    context.ResultDescription = loginContractPwdResponse.Result.ResultDescription;
                    if (context.ResponseCode == 1)
                    {
                        // From now on every later step-1 attempt prompts for both contract and
                        // password, even if they were supplied at the start.
                        isCredentialLack = true;
                    }

                    #region Analyze Login result

                    // A zero or 5 result from step 1 leads to asking for the code. Failures such
                    // as 1, 99 and -1 reach HandleResponseCode directly.
                    if (context.ResponseCode == 0)
                    {
                        // The bank's challenge decides the mode: the literal "mTAN" means SMS TAN,
                        // and any other challenge value means a grid or list code. This value is
                        // used only in the rejection message.
                        AuthModeDTO detectedAuthType = loginContractPwdResponse.ChallengeId == "mTAN" ?
                                                                     AuthModeDTO.TanEmbedded :
                                                                     AuthModeDTO.TanList;

                        // The contract's configured auth method must equal the detected one, or
                        // the login stops before any code is asked for.
                        bool isAuthModeValid;
                        if (loginContractPwdResponse.ChallengeId == "mTAN")
                        {
                            isAuthModeValid = await IsAuthModeValid(LogType, logGuid, context, AuthModeDTO.TanEmbedded);
                        }
                        else
                        {
                            isAuthModeValid = await IsAuthModeValid(LogType, logGuid, context, AuthModeDTO.TanGrid);
                        }

                        if (!isAuthModeValid)
                        { 
                            string message = String.Format("Contract authorization type is {0} but detected is \"{1}\" and cannot be accepted!", context.ContractDetail.AuthMethod.Type, detectedAuthType);
                            await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"{1}\"", logGuid, message);
                            result.ExeResult.Status = ExeStatus.IspFatalError;
                            result.ExeResult.Result.ResultDescription = message;
                            result.ExeResult.Result.ResultCode = -1;
                            return result;
                        }

                        // Set before the code prompt so that a code-1 answer to the code request
                        // goes to the step-2-failed branch of HandleResponseCode, which resets to
                        // step 1.
                        context.IsStep1Passed = true;


                        // The dialog text shows the challenge position or the SMS prompt. From the
                        // second attempt on, it is prefixed with the previous error.
                        CodeResponse codeResponse = await GetCodeTask(context, loginContractPwdResponse, context.LastLoginErrorMessage);

                        if(codeResponse == null || codeResponse.IsCanceled)
                        {
                            await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"TAN / CODE not received! Session cancelled by the user!\"", logGuid);
                            result.ExeResult.Status = ExeStatus.IspTerminate;
                            result.ExeResult.Result.ResultDescription = "Session cancelled by the user.";
                            return result;
                        }

                        // A null new password makes Post2BankCode send only the TAN field.
                        Result codeResult = await LoginWithCodeTask(logGuid, codeResponse.Code, null);

                        context.ResponseCode = codeResult.ResultCode;
                        context.ResultDescription = codeResult.ResultDescription;
                    }
                    else if (context.ResponseCode == 5)
                    {
                        // With result 5, the code is only collected here and stored in
                        // context.Code. HandleResponseCode then asks for the new password, and the
                        // next pass sends both together.
                        CodeResponse newPwdCodeResponse = await GetCodeTask(context, loginContractPwdResponse, context.LastLoginErrorMessage);
                        if (newPwdCodeResponse == null || newPwdCodeResponse.IsCanceled)
                        {
                            await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"TAN / CODE not received! Session cancelled by the user!\"", logGuid);
                            result.ExeResult.Status = ExeStatus.IspTerminate;
                            result.ExeResult.Result.ResultDescription = "Session cancelled by the user.";
                            return result;
                        }
                        context.Code = newPwdCodeResponse.Code;
                    }

                    #endregion

                    #endregion                

                }
                else
                {
                    // Step 2 with the code and new password gathered earlier. This branch runs
                    // after a result of 5 has set IsStep1Passed.
                    Result codeResult = await LoginWithCodeTask(logGuid, context.Code, context.NewPassword);

                    // The new password is reported back only when the bank accepted it, a new
                    // password was entered, and the caller's original password argument was
                    // non-empty.
                    if(codeResult.ResultCode == 0 && !String.IsNullOrEmpty(context.NewPassword) && !String.IsNullOrEmpty(password))
                    {
                        result.NewPassword = context.NewPassword;
                    }

                    context.ResponseCode = codeResult.ResultCode;
                    context.ResultDescription = codeResult.ResultDescription;
                }

                // Decides from ResponseCode whether to retry, stop with success, or stop with an
                // error, and writes RetryLogin and Status.
                await HandleResponseCode(logGuid, context);

                // Any status other than IspContinue ends the login at once. The returned result
                // carries the context's last response code and description.
                if (context.Status != ExeStatus.IspContinue)
                {
                    result.ExeResult = new ExeResult
                    {
                        Status = context.Status,
                        Result = new Result
                        {
                            ResultCode = context.ResponseCode,
                            ResultDescription = context.ResultDescription
                        }
                    };
                    return result;
                }

            } while (context.RetryLogin);

            // Reached only when HandleResponseCode cleared RetryLogin with a successful status,
            // which happens for result codes 0 and 4.
            result.ExeResult.Status = ExeStatus.IspContinue; // CONTINUE IF SUCCESS .... 

            return result;
        }

        /// <summary>
        /// Maps the step result in context.ResponseCode onto context.RetryLogin and context.Status,
        /// and updates the batch log. Codes 0 and 4 finish successfully, 5 asks for a new password,
        /// and 1 retries up to the attempt limit. Every other code, including 99 and -1, is fatal.
        /// </summary>
        private async Task HandleResponseCode(string logGuid, LoginCodeContext context)
        {
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" ResponseCode = \"{1}\"", logGuid, context.ResponseCode);

            switch (context.ResponseCode)
            {
                #region case 0: // Login was successful

                case 0:
                {
                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Login successful\"", logGuid);
                    context.RetryLogin = false;
                    context.Status = ExeStatus.IspContinue; // success 
                    // Marks the batch log so no further dialogs are expected for this session.
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                    break;
                }
                
                #endregion

                #region case 4: // The client must change their initial password first over WEB, try it again"

                case 4:
                {
                    // The client must change their 'initial password' first over's WEB and retry it again.

                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"The client must change their 'initial password' first over's WEB\"", logGuid);
                    // Treated like success: the loop ends and the status is IspContinue, although
                    // the login was not completed here.
                    context.RetryLogin = false;
                    context.Status = ExeStatus.IspContinue; // success 
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                    break;
                }
                
                #endregion

                #region case 5: // The customer must define a new password

                case 5:
                {
                    // The customer must define a new password 

                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"The customer must  define a new password \"", logGuid);

                    // Makes the next loop pass take the step-2 branch instead of sending the
                    // contract and password again.
                    context.IsStep1Passed = true;

                    // The prompt is shown with empty dialog text. It asks for the new password
                    // only; the code was already collected after step 1.
                    NewPasswordResponse newPasswordResponse = await _dialogManager.GetNewPasswordTask(QuestionType.MatrixAndNewPassword, context.ContractDetail, context.BatchLog, string.Empty);
                   
                    if(newPasswordResponse == null || newPasswordResponse.IsCanceled)
                    {
                        await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"New password not received! Session cancelled by the user!\"", logGuid);

                        await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                        // RetryLogin is left unchanged, but the non-continue status makes
                        // LoginTask return right after this method.
                        context.Status = ExeStatus.IspTerminate;
                        break;
                    }

                    context.NewPassword =  newPasswordResponse.NewPassword;
                    // RetryLogin stays true, and Status is left as set by the earlier iteration,
                    // so the do/while loop continues with step 2. context.Code holds the code
                    // entered after step 1, and it is sent with the new password.
                    context.RetryLogin = true;
                    break;
                }

                #endregion

                #region case 1: 

                case 1:
                {
                    // Contract number or password is wrong!

                    if (!context.IsStep1Passed)
                    {
                        #region Step 1 failed

                        // The limit uses the step-1 attempt count. Attempts 1 and 2 retry, and
                        // attempt 3 or later is fatal.
                        if (context.LoginAttemptNo >= 3)
                        {
                            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Login failed\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                            await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                            context.RetryLogin = false;
                            context.Status = ExeStatus.IspFatalError;
                        }
                        else
                        {
                            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Contract number or password is wrong!\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                            // Kept so the next credential dialog, and later the code dialog, can
                            // show why the previous attempt failed.
                            context.LastLoginErrorMessage = context.ResultDescription;
                            await BatchLogUtil.SetContinueUserInteractionTask(LogType, logGuid, context.BatchLog, _valnerelIntra, ValnerelLogger);
                            // Status is not touched here, so it keeps the value from an earlier
                            // pass.
                            context.RetryLogin = true;
                        }

                        #endregion
                    }
                    else
                    {
                        #region Step 2 failed

                        // Step-2 failures do not raise LoginAttemptNo themselves. The limit still
                        // counts how many times step 1 was sent.
                        if (context.LoginAttemptNo >= 3)
                        {
                            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Login failed\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                            await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                            context.RetryLogin = false;
                            context.Status = ExeStatus.IspFatalError;
                        }
                        else
                        {
                            context.LastLoginErrorMessage = context.ResultDescription;
                            await BatchLogUtil.SetContinueUserInteractionTask(LogType, logGuid, context.BatchLog, _valnerelIntra, ValnerelLogger);
                            // Makes the next pass send contract and password again. Because
                            // isCredentialLack is true only after a step-1 code 1, the stored
                            // credentials may be reused without prompting.
                            context.IsStep1Passed = false;
                            // Set explicitly so that LoginTask's status check does not end the
                            // loop. RetryLogin keeps its earlier true value.
                            context.Status = ExeStatus.IspContinue;
                            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Contract number or password is wrong! Do Step1 again!\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                        }
                        #endregion
                    }

                    break;
                }
                
                #endregion

                #region default: // unknown/undefined result code

                default:
                {
                    // Covers 99 (unparsable response), -1 (exception during a request) and any
                    // other code not handled above.
                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Login failed\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"", logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, _valnerelIntra, ValnerelLogger);
                    context.Status = ExeStatus.IspFatalError;
                    context.RetryLogin = false;
                    break;
                }

                #endregion
            }
        }

        #region Login process - Send requests to Bank

        /// <summary>
        /// Sends the step-1 request and parses the reply. Any exception in the HTTP call or the
        /// parsing becomes ResultCode -1 with the message, so LoginTask always gets a response with
        /// a Result.
        /// </summary>
        private async Task<Login1Response> LoginWithContractAndPasswordTask(string logGuid, string vendorApplication, string vendorVersion, string contractId, string password)
        {
            ExceptionDispatchInfo capturedException = null;

            Login1Response res = new Login1Response();
            try
            {
                res = GetContractAndPasswordResponse(await Post2BankContractAndPwd(logGuid,
                                            vendorApplication,
                                            vendorVersion,
                                            contractId,
                                            password));
            }
            catch (Exception exception)
            {
                // The exception is captured, not rethrown. It is logged below after the catch
                // block has finished.
                capturedException = ExceptionDispatchInfo.Capture(exception);
                // The Result is recreated, because the default Login1Response may not carry one.
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: Message = \"{1}\"", logGuid, exception.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithContractAndPasswordTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Sends the code request and parses its result for the current server type. An exception
        /// becomes ResultCode -1 and is logged after the catch.
        /// </summary>
        private async Task<Result> LoginWithCodeTask(string logGuid, string code, string newPassword)
        {
            ExceptionDispatchInfo capturedException = null;

            Result res = new Result();
            try
            {
                // GetCodeResponse returns null for server types other than 3 and 4.
                res = GetCodeResponse(await Post2BankCode(logGuid, code, newPassword), EbankingParams.ServerType);
            }
            catch (Exception exception)
            {
                capturedException = ExceptionDispatchInfo.Capture(exception);
                res.ResultCode = -1;
                res.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in SellazaLoginCert.LoginWithCodeTask: Message = \"{1}\"", logGuid, exception.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCert.LoginWithCodeTask: ", logGuid);
            }

            return res;
        }

        #endregion

        #region Login process - Handling of Bank Responses

        /// <summary>
        /// Turns the step-1 XML into a Login1Response. A missing or non-integer ErrorCode gives 99.
        /// A non-zero code other than 5 returns at once with StatusMsg as its description. Codes 0
        /// and 5 go on to read the challenge.
        /// </summary>
        private Login1Response GetContractAndPasswordResponse(string xml)
        {
            var response = new Login1Response();
            response.Result = new Result();

            // Overwritten below in every case. The early returns set 99 or the parsed code.
            response.Result.ResultCode = 0;

            string errorCode = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ErrorCode", String.Empty);

            if (String.IsNullOrEmpty(errorCode))
            {
                response.Result.ResultCode = 99;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode>";
                return response;
            }

            int iErrorCode;
            if (!int.TryParse(errorCode, out iErrorCode))
            {
                response.Result.ResultCode = 99;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
                return response;
            }

            response.Result.ResultCode = iErrorCode;
            if (response.Result.ResultCode != 0)
            {
                string statusMsg = XmlUtil.GetFirstOrDefaultNodeValue(xml, "StatusMsg", String.Empty);
                response.Result.ResultDescription = statusMsg;
                if (String.IsNullOrEmpty(statusMsg))
                {
                    // Example: code 7 with an empty StatusMsg gives "Error: Code 7 (StatusMsg is
                    // null or empty).".
                    response.Result.ResultDescription = String.Format("Error: Code {0} (StatusMsg is null or empty).", response.Result.ResultCode);
                }
                // Code 5 keeps going, because the caller needs the challenge to ask for the code
                // that goes with the new password.
                if (response.Result.ResultCode != 5)
                {
                    //Custom, no password change, try again.
                    return response;
                }
            }

            string authType = XmlUtil.GetFirstOrDefaultNodeValue(xml, "AuthType", String.Empty);

            // AuthType "4" marks SMS TAN. ChallengeId becomes the literal "mTAN", which LoginTask
            // and GetDialogText test for.
            if (!String.IsNullOrEmpty(authType) &&
                authType == "4")
            {//Web-OTP mTAN, no index required
                response.ChallengeTypeNew = false;
                
                response.ChallengeId = "mTAN";
            }
            else
            {//mTAN Emulator Card - ChallengeNo required
                response.ChallengeTypeNew = true;
                // The new-style challenge number is preferred. If it is empty, ChallengeNoOld is
                // used and ChallengeTypeNew is reset to false.
                response.ChallengeId = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ChallengeNoNew", String.Empty);

                if (String.IsNullOrEmpty(response.ChallengeId))
                {
                    response.ChallengeId = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ChallengeNoOld", String.Empty);
                    response.ChallengeTypeNew = false;
                }

                // Last login and list number are read only for server type 4. GetDialogText
                // appends the list number when it is non-empty.
                if (EbankingParams.ServerType == 4)
                {
                    response.LastLogin = XmlUtil.GetFirstOrDefaultNodeValue(xml, "LastLogin", String.Empty);
                    response.ListNo = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ListNo", String.Empty);
                }
            }

            return response;
        }

        /// <summary>
        /// Reads ErrorCode and StatusMsg from the code-step XML in the same way as step 1, for
        /// server types 3 and 4 only. Every other server type returns null.
        /// </summary>
        private Result GetCodeResponse(string xml, int serverType)
        {
            var response = new Result();

            switch (serverType)
            {
                case 3:
                case 4:
                    {
                        string errorCode = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ErrorCode", String.Empty);
                        if (String.IsNullOrEmpty(errorCode))
                        {
                            // A missing ErrorCode gives 99, which HandleResponseCode treats as
                            // fatal in its default case.
                            response.ResultCode = 99;
                            response.ResultDescription = "Unexpected page received! <ErrorCode>";
                            return response;
                        }

                        int iErrorCode;
                        if (!int.TryParse(errorCode, out iErrorCode))
                        {
                            response.ResultCode = 99;
                            response.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
                            return response;
                        }

                        response.ResultCode = iErrorCode;
                        if (response.ResultCode != 0)
                        {
                            string statusMsg = XmlUtil.GetFirstOrDefaultNodeValue(xml, "StatusMsg", String.Empty);
                            response.ResultDescription = statusMsg;
                            if (String.IsNullOrEmpty(statusMsg))
                            {
                                response.ResultDescription = String.Format("Error: Code {0} (StatusMsg is null or empty).", response.ResultCode);
                            }
                        }

                        return response;
                    }

                default:
                    { 
                        break;
                    }
            }

            return null;
        }

        /// <summary>
        /// check if the response's response authorization access type matches the detected type from response.
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private async Task<bool> IsAuthModeValid(LogType logType, string logGuid, LoginCodeContext context, AuthModeDTO detectedAuthMode)
        {
            // Compares only the contract's configured auth method with the mode passed in. The
            // logType parameter is used for logging, not LogType from the base class.
            if (context.ContractDetail.AuthMethod.Type == detectedAuthMode)
            {
                await ValnerelLogger.DebugTask(logType, "LogGuid = \"{0}\" Message = \"Detected AuthModeDTO {1} is OK\"", logGuid, detectedAuthMode);
                return true;
            }
            
            await ValnerelLogger.DebugTask(logType, "LogGuid = \"{0}\" Message = \"Detected AuthModeDTO {1} is NOT OK\"", logGuid, detectedAuthMode);
            return false;
        }
        
        /// <summary>
        /// Dialog text preparation
        /// </summary>
        /// <param name="context"></param>
        /// <param name="login1Response"></param>
        /// <param name="lastLoginErrMsg"></param>
        /// <returns></returns>
        private string GetDialogText(LoginCodeContext context, Login1Response login1Response, string lastLoginErrMsg)
        {
            // Builds the code prompt. Example: ChallengeId "B3", bank not 769, ListNo "12" gives
            // "Bitte geben Sie den Passwortzusatz (Streichliste) Position 'B3' ein. (Liste Nr:
            // 12)".
            string retVal = string.Empty;

            if (login1Response.ChallengeId == "mTAN")
            {
                retVal = "Bitte geben Sie den mTAN ab SMS ein.";
            }
            else
            {
                const string DIALOG_TEXT = "Bitte geben Sie den Passwortzusatz ({0}) Position '{1}' ein.";

                string cardTyp;
                // The card name depends on both the bank id string "769" and a new-style challenge
                // number. Every other combination is called a Streichliste.
                if (context.ContractDetail.BankId == 769.ToString() && login1Response.ChallengeTypeNew)
                {
                    cardTyp = "Zusatzcode-Karte";
                }
                else
                {
                    cardTyp = "Streichliste";
                }

                retVal = String.Format(DIALOG_TEXT, cardTyp, login1Response.ChallengeId);

                if (login1Response.ListNo.Length > 0)
                {
                    const string DESCR_SINGLE_TICK_LIST_NO = "Liste Nr";
                    // retVal is appended to the format string itself, so any braces it contains
                    // would be read as format placeholders.
                    retVal = String.Format(retVal + " ({0}: {1})", DESCR_SINGLE_TICK_LIST_NO, login1Response.ListNo);
                }
            }

            // LoginAttemptNo is 1 after the first step-1 request, so the error prefix appears only
            // from the second attempt on. Example: attempt 2 shows "Login war NICHT erfolgreich:
            // '<last error>'. Versuch 2: " and then the prompt.
            if (context.LoginAttemptNo > 1)
            {
                retVal = String.Format("Login war NICHT erfolgreich: '{0}'. Versuch {1}: {2}", lastLoginErrMsg, context.LoginAttemptNo, retVal);
            }

            return retVal;
        }

        #endregion

        #region Login process - HTTP Requests for Login

        /// <summary>
        /// Request to bank
        /// </summary>
        /// <param name="logGuid"></param>
        /// <param name="vendorApplication"></param>
        /// <param name="vendorVersion"></param>
        /// <param name="contractId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private async Task<string> Post2BankContractAndPwd(string logGuid, string vendorApplication, string vendorVersion, string contractId, string password)
        {
            // The step-1 request sends Constants.UserAgent. The log line below prints
            // EbankingParams.UserAgent instead.
            string userAgent = Constants.UserAgent;

            string url = string.Empty;
            string httpBody = string.Empty;
            string getUrl = string.Empty;

            string lastPart;

            // Encoded with the class's ENCODING before it is put into the form body.
            string encodedPassword = TextUtil.FullEncode(ENCODING, password);

            string password2send;

            // Despite its name, this holds the lang= pair that starts the form body.
            string sessionId = String.Format("lang={0}", _languageCode);

            switch (EbankingParams.ServerType)
            {
                case 3:
                    {
                        #region TypeA

                        url = String.Format(@"https://{0}/offlinetool/", EbankingParams.Fqdn);

                        // Server type 3 splits the contract at a dash. Example: "1234-56" becomes
                        // "1234&CID_CLEAR=56", giving "&CID_NUM=1234&CID_CLEAR=56".
                        string contractId214MultipartFormat = contractId.Replace("-", "&CID_CLEAR=");

                        lastPart = String.Format("&CID_NUM={0}", contractId214MultipartFormat);

                        password2send = String.Format("&PWD={0}", encodedPassword);

                        httpBody = String.Format("{0}{1}{2}", sessionId, lastPart, password2send);

                        // Used only for logging. The password is shown as "xxx", or as empty when
                        // there is none.
                        getUrl = String.Format("{0}?{1}{2}&PWD={3}", url, sessionId, lastPart, string.IsNullOrEmpty(password) ? String.Empty : "xxx");

                        #endregion

                        break;
                    }
                case 4:
                    {
                        #region TypeB

                        // Server type 4 puts AuthenticationPath between the host and
                        // /offlinetool/, and sends the contract id unchanged.
                        url = String.Format(@"https://{0}{1}/offlinetool/", EbankingParams.Fqdn, EbankingParams.AuthenticationPath);

                        password2send = String.Format("&password={0}", encodedPassword);

                        lastPart = String.Format("&contractid={0}", contractId);

                        httpBody = String.Format("{0}{1}{2}", sessionId, lastPart, password2send);

                        getUrl = String.Format("{0}?{1}{2}&password={3}", url, sessionId, lastPart, string.IsNullOrEmpty(password) ? String.Empty : "xxx");

                        #endregion

                        break;
                    }
            }


            // Proxy credentials are set only when a proxy user is configured. Otherwise the
            // request carries none.
            ICredentials credentials = null;

            if(!String.IsNullOrEmpty(EbankingParams.HttpProxyUser))
            {
                credentials = new System.Net.NetworkCredential(EbankingParams.HttpProxyUser, EbankingParams.HttpProxyPassword);
            }

            Encoding encoding = Encoding.GetEncoding(ENCODING);
           
            int? timeout = null;
            string contentType = String.Empty;

            // Logs the masked getUrl rather than httpBody, so the encoded password does not reach
            // the log.
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"", logGuid, EbankingParams.HttpProxy, EbankingParams.HttpProxyUser, EbankingParams.UserAgent ?? string.Empty, getUrl);

            XHttpWebRequestPar infoReqPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = url,
                ProxyUrl = EbankingParams.HttpProxy,
                ProxyCredentials = credentials,
                Timeout = timeout,
                UserAgent = userAgent,
                ContentType = contentType,
                Message = httpBody,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            // The form body goes out as a POST with the same encoding for request and response,
            // and no timeout or content type is set.
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(infoReqPar);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xResponse != null ? xResponse.XmlData : string.Empty);
            // A null response becomes an empty string, which the parsers then receive.
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        /// <summary>
        /// Sends the step-2 code for the current server type. For server type 4 it can also send a
        /// new password, and it returns the XML reply or an empty string.
        /// </summary>
        private async Task<string> Post2BankCode(string logGuid, string code, string newPassword)
        {
            int serverType = EbankingParams.ServerType;

            #region Member Variables

            string url = string.Empty;
            string httpBody = string.Empty;
            string getUrl = string.Empty;

            #endregion

            switch (serverType)
            {
                case 3:
                    {
                        url = String.Format(@"https://{0}/offlinetool/", EbankingParams.Fqdn);

                        // Server type 3 names the field TAN0 and has no new-password variant.
                        httpBody = String.Format("TAN0={0}", code);

                        getUrl = String.Format("{0}?TAN0={1}", url, string.IsNullOrEmpty(code) ? string.Empty : "xxx");

                        break;
                    }

                case 4:
                    {
                        url = String.Format(@"https://{0}{1}/offlinetool/", EbankingParams.Fqdn, EbankingParams.AuthenticationPath);

                        if (!String.IsNullOrEmpty(newPassword))
                        {
                            // The new password is sent as Base64 of its UTF-8 bytes, not with
                            // ENCODING. Example: "abc" becomes "YWJj".
                            string encodedPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes(newPassword));

                            httpBody = String.Format("TAN={0}&NewPassword={1}", code, encodedPassword);
                            // Log-only URL with both the TAN and the new password masked as
                            // "****".
                            getUrl = String.Format("{0}?TAN={1}&NewPassword={2}", url, string.IsNullOrEmpty(code) ? String.Empty : "****", string.IsNullOrEmpty(encodedPassword) ? String.Empty : "****");
                        }
                        else
                        {
                            httpBody = String.Format("TAN={0}", code);
                            getUrl = String.Format("{0}?TAN={1}", url, string.IsNullOrEmpty(code) ? String.Empty : "****");
                        }

                        break;
                    }
            }

            Encoding encoding = Encoding.GetEncoding(ENCODING);

            int? timeout = null;
            string contentType = String.Empty;

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"", logGuid, EbankingParams.HttpProxy, EbankingParams.HttpProxyUser, EbankingParams.UserAgent ?? string.Empty, getUrl);

            // This request sets UserAgent and ProxyCredentials the same way as the step-1 request.
            XHttpWebRequestPar infoReqPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = url,
                ProxyUrl = EbankingParams.HttpProxy,
                ProxyCredentials = GetProxyCredentials(),
                Timeout = timeout,
                UserAgent = Constants.UserAgent,
                ContentType = contentType,
                Message = httpBody,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(infoReqPar);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xResponse != null ? xResponse.XmlData : string.Empty);
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        #endregion

        #region GetUserIdAndPasswordTask from UI

        private async Task<UserCredentialResponse> GetContractAndPasswordTask(string logGuid, LoginCodeContext context, string dialogText)
        {
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SellazaLoginCode.GetContractAndPasswordTask", logGuid);

           
            // The attempt number and text let the dialog show why earlier attempts failed. A null
            // or cancelled response is returned as it is, and LoginTask treats both as a user
            // cancel.
            UserCredentialResponse response = await _dialogManager.GetUserIdAndPasswordTask(LogType, context.LoginAttemptNo, dialogText, context.ContractDetail, context.BatchLog);

            if (response == null)
            {
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"UserCredentialResponse is NULL!\"", logGuid);
            }
            else
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" User response received: UserCredentialResponse.IsCanceled = \"{1}\"", logGuid, response.IsCanceled);
            }

            if (response != null && !response.IsCanceled)
            {
                // Records the outcome in the batch log: DialogInputReceived for usable input, and
                // SessionCancelled for null or cancelled input.
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.DialogInputReceived, context.BatchLog, _valnerelIntra, ValnerelLogger);
            }
            else
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.SessionCancelled, context.BatchLog, _valnerelIntra, ValnerelLogger);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SellazaLoginCode.GetContractAndPasswordTask", logGuid);
            return response;
        }

        private async Task<CodeResponse> GetCodeTask(LoginCodeContext context, Login1Response login1Response, string lastLoginErrMsg)
        {
            // A fresh id is created for these log lines, so they are not tagged with the caller's
            // login log id.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SellazaLoginCode.GetCodeTask", logGuid);

            string dialogText = GetDialogText(context, login1Response, lastLoginErrMsg);
            
            // Asks with question type MatrixTan and an empty Guid, and the dialog text is built
            // from the challenge.
            CodeResponse response = await _dialogManager.GetCodeTask(QuestionType.MatrixTan, context.ContractDetail, context.BatchLog, dialogText, Guid.Empty);

            if (response == null)
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"TAN / CODE not received!\"", logGuid);
            }
            else if(response.IsCanceled)
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Session canceled by the user!\"", logGuid);
            }

            
            // The batch-log state follows the same rule as the credential dialog: input received
            // only for a non-null, non-cancelled answer.
            if (response != null && !response.IsCanceled)
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.DialogInputReceived, context.BatchLog, _valnerelIntra, ValnerelLogger);
            }
            else
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType, ExecStateDTO.SessionCancelled, context.BatchLog, _valnerelIntra, ValnerelLogger);
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SellazaLoginCode.GetCodeTask", logGuid);

            return response;
        }

        #endregion

    }
}
