/*
 * Runs a two-step bank login over HTTP GET requests to an autologin endpoint, asking the user
 * through dialogs for missing credentials, one-time codes, TANs and new passwords. LoginTask keeps
 * all per-run state in one LoginContext and loops. Step one sends the contract number and password
 * and yields a token type and challenge. The challenge is then answered by certificate signing, an
 * optical dialog or a typed code, and step two sends that answer. HandleResponseCode maps each
 * numeric result to a status and decides whether another pass runs, for example to change a
 * password or re-enter a rejected code. Replies are scanned for STATUS and ERR_MSG tags: a status
 * starting with "I" gives 0, most others give the number after their first character, at least 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.Login
{
    /// <summary>
    /// Inherits FinnovaParams, ValnerelIntra, ValnerelLogger, LogType, SpecificPlatform and the
    /// ENCODING constant from LoginBase. Every request built here reads its host, bank short name,
    /// HTTPS flag and choice of XSA path from FinnovaParams.
    /// </summary>
    public class OnBaLogin : LoginBase
    {
        #region fileds
        /// <summary>
        /// One dialog manager serves every prompt of this instance: the credential, code, TAN and
        /// new-password dialogs. It is also handed to the DxiDialogManager that is built for
        /// optical challenges.
        /// </summary>
        private DialogManager _dialogManager;
        #endregion

        #region constructor
        public OnBaLogin(IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, 
            IHelperManager specificPlatform, FinnovaParams finnovaParams, string languageCode)
            : base(valnerelIntra, valnerelLogger, logType, specificPlatform, finnovaParams)
		{
            // Created once per instance, so all LoginTask runs on this object share the same
            // dialog manager.
            _dialogManager = new DialogManager(valnerelIntra, valnerelLogger);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns a LoginResult whose Status is IspContinue when the bank accepted the login. Any
        /// other status comes with the ResultCode and ResultDescription of the step that failed.
        /// Both DTO checks run before any service call. certInfo and certPassword matter only for
        /// token types starting with "K". When certInfo is given, the signed challenge is sent in
        /// step two instead of a typed code, and token types other than "K..." and
        /// "OPTICAL_CHALLENGE" end the run.
        /// </summary>
        public async Task<LoginResult> LoginTask(string logGuid, string password, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto,
            BatchLogItemDTO batchLogItem, FileInfoDTO certInfo = null, string certPassword = null)
        {
            if (contractDetailDto == null)
            {
                throw new ArgumentNullException("contractDetailDto", "ContractDetailDTO is mandatory parameter!");
            }
            if (batchLogDto == null)
            {
                throw new ArgumentNullException("batchLogDto", "BatchLogDTO is mandatory parameter!");
            }

            var result = new LoginResult();
            // Per-run state that every helper reads and writes. The INI path is resolved, and the
            // file is created if it is absent, before the first bank request. The contract number
            // is upper-cased only when FinnovaParams.BankId equals 788.
            var context = new LoginContext
                          {
                              ContractDetail = contractDetailDto,
                              FinnovaIniPath = await GetFinnovaIni(logGuid, contractDetailDto),
                              BatchLog = batchLogDto,
                              BatchLogItem = batchLogItem,
                              RetryLogin = true,
                              IsStep1Passed = false,
                              Password = password,
                              LastLoginErrorMessage = string.Empty,
                              IsNewChallenge = false,
                              ContractNumber = FinnovaParams.BankId == 788 
                                    ? contractDetailDto.Number.ToUpper() 
                                    : contractDetailDto.Number,
                              Cert = certInfo,
                          };

            // A stored contract number of the literal text "Empty" counts as missing. DoStep1Task
            // then asks the user for contract data instead of sending it.
            if (context.ContractNumber == "Empty")
            {
                context.ContractNumber = string.Empty;
            }

            // Each pass does one of two things. Before step one has passed, it runs step one, the
            // challenge answer and step two. Afterwards, it only repeats step two or a password
            // change, using data that HandleResponseCode collected on the previous pass.
            do
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" LoginAttemptNo = \"{1}\"  IsStep1Passed = \"{2}\"",
                                          new object[] { logGuid, context.LoginAttemptNo, context.IsStep1Passed });

                // Reset at the start of each pass, so that when no password change is pending the
                // checks below run step one. On later passes step two or the password change
                // overwrites it anyway.
                context.ResponseCode = 0;

                if (!context.IsStep1Passed)
                {
                    // A NewPassword was send that is different than the password received earlier:
                    // * the customer asked to change the password
                    // * we must first send updated password
                    if (!string.IsNullOrEmpty(context.NewPassword))
                    {
                        await ChangePasswordTask(logGuid, context);
                        // If the new password could be set, we have to return it back to the caller
                        // to update the internal database with the (possible) new password.
                        if (context.IsNewPasswordSet && !string.IsNullOrEmpty(password))
                        {
                            // context.Password already holds the new password at this point,
                            // because ChangePasswordTask copies NewPassword into it whatever the
                            // bank answered. IsNewPasswordSet limits the report to an accepted
                            // change, and a new password is reported back only when the caller
                            // supplied a non-empty one.
                            result.NewPassword = context.Password;
                        }
                    }
                    // A failed password change leaves a non-zero code. Step one and the challenge
                    // are then skipped, and HandleResponseCode turns that code into the outcome.
                    if (context.ResponseCode == 0)
                    {
                        // DoStep1Task may ask the user for credentials up to five times. A cancel
                        // there sets ExeStatus to IspTerminate, which ends the login here.
                        await DoStep1Task(logGuid, context);
                        if (context.ExeStatus == ExeStatus.IspFatalError 
                            || context.ExeStatus == ExeStatus.IspTerminate)
                        {
                            // The context's code replaces the result code, and the step-one
                            // description is appended to the existing description after "; ".
                            result.Result.ResultCode = context.ResponseCode;
                            result.Result.ResultDescription = result.Result.ResultDescription + "; " 
                                                              + context.ResultDescription;
                            result.Status = context.ExeStatus;
                            return result;
                        }
                    }

                    // If the 1st step was successful, we continue with the 2nd, otherwise exit here.
                    if (context.ResponseCode == 0)
                    {
                        // Once step one is marked as passed, later passes take the else branch
                        // below. A retry triggered by HandleResponseCode therefore does not start
                        // the login from scratch.
                        context.IsStep1Passed = true;

                        // Photo TAN's TokenType is: "O".
                        if (string.IsNullOrEmpty(context.TokenType))
                        {
                            // Workaround!!!
                            // For some customers the TokenType is set with NULL. Reason is unknown.
                            // Finnova told us that NULL is equal to "M_TAN", so we set the TokenType
                            // with "M_TAN". These customers must use MTAN as authentification.
                            context.TokenType = "M_TAN";
                        }

                        // Token types starting with "K" are answered by signing the challenge with
                        // the certificate file. certInfo must be supplied in that case, since its
                        // Id is read here.
                        if (context.TokenType.StartsWith("K"))
                        {
                            // we use kdb format; sign challenge by certificate
                            context.Base64ChallengeResponse = await SignFinnovaChallengeTask(logGuid, certInfo.Id,
                                                                                             certPassword,
                                                                                             context.Challenge);
                            // An empty signature ends the login at once with result -1 and status
                            // IspFatalError.
                            if (String.IsNullOrEmpty(context.Base64ChallengeResponse))
                            {
                                return new LoginResult {Status = ExeStatus.IspFatalError, Result = new Result { ResultCode = -1, ResultDescription = "Sign (Finnova) error"}};
                            }
                        }
                        else if (context.TokenType == "OPTICAL_CHALLENGE")
                        {
                            // OPTICAL_CHALLENGE is answered through DxiDialogManager, which shares
                            // this instance's dialog manager and gets a new FileManager. Its
                            // ResponseCode becomes the code sent in step two.
                            var fileManager = new FileManager(SpecificPlatform, ValnerelIntra, ValnerelLogger, LogType);
                            var postDialogManager = new DxiDialogManager(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType,
                                                                      batchLogDto, contractDetailDto,
                                                                      _dialogManager, fileManager);
                            var optCrResult =
                                await
                                postDialogManager.GetSecureSignResponseCode(context.Challenge, batchLogItem,
                                                                            context.ContractNumber);
                            context.Code = optCrResult.ResponseCode;
                        }
                        else
                        {
                            // Reached for any token type other than "K..." and
                            // "OPTICAL_CHALLENGE". With a certificate present, these types end the
                            // run with -1 and a message naming the token type.
                            if (certInfo != null)
                            {
                                return new LoginResult {Status = ExeStatus.IspFatalError, Result = new Result { ResultCode = -1, ResultDescription = string.Format("Tokentype is '{0}' NOT 'KEYFILE'", context.TokenType) } };
                            }

                            // GetCodeTask shows the dialog that matches the token type and stores
                            // the user's entry in context.Code. If the user cancels, it sets
                            // ExeStatus instead, which is checked right below.
                            await GetCodeTask(logGuid, context);
                            if (context.ExeStatus == ExeStatus.IspFatalError
                                || context.ExeStatus == ExeStatus.IspTerminate)
                            {
                                result.Result.ResultCode = context.ResponseCode;
                                result.Result.ResultDescription = result.Result.ResultDescription + "; "
                                                                  + context.ResultDescription;
                                result.Status = context.ExeStatus;
                                return result;
                            }
                        }

                        // With a certificate the signed challenge is sent, otherwise the code from
                        // the dialog. An empty value counts as a user cancel with code 99, which
                        // the default case of HandleResponseCode turns into IspFatalError.
                        var codeToSent = (certInfo != null) ? context.Base64ChallengeResponse : context.Code;
                        if (!string.IsNullOrEmpty(codeToSent))
                        {
                            // LoginStep2Task turns request exceptions into -1. Its code (0, 12, a
                            // status number or -1) is passed on to HandleResponseCode below.
                            var step2Response = await LoginStep2Task(logGuid, codeToSent);
                            context.ResponseCode = step2Response.Result.ResultCode;
                            context.ResultDescription = step2Response.Result.ResultDescription;
                        }
                        else
                        {
                            context.ResponseCode = 99;
                            context.ResultDescription = "Cancelled by user";
                        }
                    }

                }
                else
                {
                    // we use standart credential; last step
                    if (string.IsNullOrEmpty(context.NewPassword))
                    {
                        // Reached after HandleResponseCode has asked for a fresh TAN on code 12.
                        // context.Code now holds the new entry, so only step two is sent again,
                        // without a new step one.
                        var codeToSent = (certInfo != null) ? context.Base64ChallengeResponse : context.Code;
                        var step2Response = await LoginStep2Task(logGuid, codeToSent);
                        context.ResponseCode = step2Response.Result.ResultCode;
                        context.ResultDescription = step2Response.Result.ResultDescription;
                    }
                    else
                    {
                        // Reached when a new password was requested after step one had passed. It
                        // is sent directly through the string overload, so IsNewPasswordSet and
                        // context.Password are left unchanged.
                        var response = await ChangePasswordTask(logGuid, context.NewPassword);

                        context.ResponseCode = response.Result.ResultCode;
                        context.ResultDescription = response.Result.ResultDescription;
                    }

                    // Cleared so the next pass sends step two again instead of repeating the
                    // password change.
                    context.NewPassword = null;
                }

                // Decides the outcome of the pass. Status IspContinue with RetryLogin false ends
                // the loop as a success, and IspContinue with RetryLogin true runs another pass.
                // Any other Status returns at once with the current code and description.
                await HandleResponseCode(logGuid, context);
                if (context.Status != ExeStatus.IspContinue)
                {
                    result.Status = context.Status;
                    result.Result = new Result
                    {
                        ResultCode = context.ResponseCode,
                        ResultDescription = context.ResultDescription
                    };
                    return result;
                }
            } while (context.RetryLogin);

            // Only reachable after HandleResponseCode handled result 0. Every other case either
            // keeps RetryLogin true or sets a Status other than IspContinue.
            result.Status = ExeStatus.IspContinue;

            return result;
        }

        /// <summary>
        /// Logoff from the banking environment.
        /// </summary>
        /// <returns>The task.</returns>
        public async Task LogoutTask()
        {
            // Gets its own log GUID, since no caller GUID is passed in.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered OnBaLogin.LogoutTask", logGuid);

            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;
            // An exception from the logoff request is captured here and only logged after the
            // catch block. The method completes normally either way, and the bank's reply is not
            // inspected.
            try
            {
                await Post2BankLogout(logGuid);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in OnBaLogin.LogoutTask: ", logGuid);
            }


            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit OnBaLogin.LogoutTask", logGuid);
        }

        /// <summary>
        /// Finnova login if required function
        /// </summary>
        /// <returns>The task.</returns>
        public async Task<bool> IsLoginRequiredTask()
        {
            // Uses its own log GUID, because the caller passes none.
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered OnBaLogin.IsLoginRequiredTask", logGuid);
            var result = await GetSessionStatusTask(logGuid);
            // Any non-zero result counts as login required. A reply without a STATUS tag gives 1
            // and an exception during the request gives -1, so both report true.
            var isLoginRequired = result.ResultCode != 0;
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit OnBaLogin.IsLoginRequiredTask: IsLoginRequired = \"{1}\"",
                                        logGuid, isLoginRequired);
            return isLoginRequired;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Only called for token types other than "K..." and "OPTICAL_CHALLENGE", after LoginTask
        /// has replaced an empty token type with "M_TAN". The dialog text and question type are
        /// both derived from the token type.
        /// </summary>
        private async Task GetCodeTask(string logGuid, LoginContext context)
        {
            var dialogText = GetDialogText(context);

            Guid photoTanFileId = Guid.Empty;
            // Photo TAN types ("O...") first store the challenge image as a file so that the
            // dialog can show it. For other types the file id stays Guid.Empty.
            if (context.TokenType.StartsWith("O"))
            {
                photoTanFileId = await CreatePhotoTanFileTask(context.Challenge, context.ContractDetail, context.BatchLogItem);
            }

            var questionType = GetQuestionType(context.TokenType);
            CodeResponse codeResponse = null;
            // Loops only to show the dialog again after a successful SMS resend. Every other path
            // leaves after one pass.
            do
            {

                codeResponse = await _dialogManager.GetCodeTask(questionType, context.ContractDetail, context.BatchLog, dialogText, photoTanFileId);
                // A null reply or a cancel marks the batch log for no further user interaction and
                // sets ExeStatus to IspTerminate with code -1. LoginTask checks this right after
                // the call.
                if (codeResponse == null || codeResponse.IsCanceled)
                {
                    await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"Code not received! Session cancelled by the user!\"",
                                              logGuid);
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                    context.ExeStatus = ExeStatus.IspTerminate;
                    context.ResponseCode = -1;
                    context.ResultDescription += "Code not received! Session cancelled by the user!";
                    break;
                }

                // The dialog can return the marker text "REQUERY mTan" to request a new SMS. When
                // the resend returns 0, the dialog is shown again. Otherwise execution falls
                // through and the marker text itself is stored as the code.
                if (codeResponse.Code == "REQUERY mTan")
                {

                    var response = await ResendSmsTask(logGuid);
                    if (response.Result.ResultCode == 0)
                    {
                        continue;
                    }
                }
                context.Code = codeResponse.Code;
                break;
            }
            while (true);
        }

        /// <summary>
        /// Returns the photo TAN dialog for token types starting with "O" and the matrix TAN dialog
        /// for every other type, including null or empty. GetDialogText tells these other types
        /// apart through the prompt text.
        /// </summary>
        private QuestionType GetQuestionType(string tokenType)
        {
            if (!string.IsNullOrEmpty(tokenType) && tokenType.StartsWith("O"))
            {
                return QuestionType.PhotoTan;
            }
            return QuestionType.MatrixTan;
        }

        /// <summary>
        /// Creates an empty file record for the batch item and resolves its path. It then writes
        /// the Base64-decoded challenge bytes there and calls UpdateFile. The returned id is what
        /// the code dialog uses to show the image.
        /// </summary>
        private async Task<Guid> CreatePhotoTanFileTask(string challenge, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
        {
            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered CreatePhotoTanFileTask: ContractDetailDTO.Number = \"{1}\" BatchLogItemDTO.Id = \"{2}\"",
                                      new object[] { logGuid, contract.Number, batchLogItem.Id });

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.CreateEmptyFile", logGuid);
            var imageFileId = await ValnerelIntra.CreateEmptyFile(contract.Id, batchLogItem.Id, "PhotoTan.Png", "c:\\tmpData\\",
                                                      "PhotoTan.Png", "c:\\tmpData\\", "PTAN",
                                                      FilePurposeDTO.PhotoTan);
            await
                ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.CreateEmptyFile returned: ImageFileId = \"{1}\"",
                                    new object[] { logGuid, imageFileId });
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFilePath", logGuid);
            var imageFullPath = await ValnerelIntra.GetFilePath(imageFileId);
            await
                ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFilePath returned: ImageFullPath = \"{1}\"",
                                    new object[] { logGuid, imageFullPath });

            // The challenge must be valid Base64. Otherwise Convert.FromBase64String throws a
            // FormatException, which no method in this class catches.
            var imageData = Convert.FromBase64String(challenge);
            var fileManager = new FileManager(SpecificPlatform, ValnerelIntra, ValnerelLogger, LogType);
            // The write result is only logged. UpdateFile runs and the id is returned even when
            // the write reported failure.
            var isWritten = await fileManager.Write2File(imageFullPath, imageData);

            await
                ValnerelLogger.DebugTask(LogType,
                                    "LogGuid = \"{0}\" Write photo tan into file: IsWritten = \"{1}\"",
                                    new object[] { logGuid, isWritten });
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.UpdateFile", logGuid);
            await ValnerelIntra.UpdateFile(imageFileId);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit CreatePhotoTanFileTask", logGuid);
            return imageFileId;
        }

        /// <summary>
        /// Picks the prompt by the first character of the token type, and a first character not
        /// listed gives an empty text. A null or empty type returns early, before the switch reads
        /// index 0.
        /// </summary>
        private string GetDialogText(LoginContext context)
        {
            if (string.IsNullOrEmpty(context.TokenType))
            {
                return string.Empty;
            }
            var dialogText = string.Empty;
            switch (context.TokenType[0])
            {
                case 'M':
                    dialogText = "Bitte geben Sie den mTAN ab SMS ein.";
                    break;
                case 'G':
                    // For "G" types the challenge holds the list position. For example, challenge
                    // "B4" asks for position 'B4'. When context.StrlDate is set, its value is
                    // appended as " (Liste: value)".
                    dialogText = string.Format("Bitte geben Sie den Passwortzusatz Position '{0}' ein.", context.Challenge);
                    if (!string.IsNullOrEmpty(context.StrlDate))
                    {
                        const string List = "Liste";
                        dialogText = string.Format(dialogText + " ({0}: {1})", List, context.StrlDate);
                    }
                    break;
                case 'C':
                    dialogText = "Eingabe für Lesegerät: '{0}'. Bitte geben Sie den Code ein.";
                    // Reader-device types ("C") show the challenge inside the prompt, reformatted
                    // by StringUtil.FormatLongChallengeCode.
                    var challengeCodeFormatted = StringUtil.FormatLongChallengeCode(context.Challenge);
                    dialogText = string.Format(dialogText, challengeCodeFormatted);
                    break;
                case 'O':
                    dialogText = "Bitte scannen Sie das angezeigte Mosaik ein und geben Sie den auf Ihrem Gerät angezeigten Sicherheitscode ein.";
                    break;
                case 'S':
                    throw new NotImplementedException("SERVER_DISPLAY --> noch nicht implementiert!");
            }
            return dialogText;
        }

        /// <summary>
        /// Resolves the certificate file path from its id and lets the intra service sign the
        /// challenge with that file and the password. The signature string is returned as is, and
        /// LoginTask treats an empty one as a fatal sign error.
        /// </summary>
        private async Task<string> SignFinnovaChallengeTask(string logGuid, Guid certFileId, string certPwd, string challenge)
        {
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFilePath: CertFileId = \"{1}\"", logGuid, certFileId);
            var certPath = await ValnerelIntra.GetFilePath(certFileId);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFilePath returned: CertPath = \"{1}\"", logGuid, certPath);

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.SignChallenge", logGuid);
            return await ValnerelIntra.SignChallenge(challenge, certPath, certPwd);
        }

        /// <summary>
        /// Turns context.ResponseCode into context.Status, RetryLogin and, where needed, fresh user
        /// input for the next pass. It is the only method in this class that sets context.Status,
        /// and LoginTask ends the run whenever that status is not IspContinue.
        /// </summary>
        private async Task HandleResponseCode(string logGuid, LoginContext context)
        {
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" ResponseCode = \"{1}\"", logGuid, context.ResponseCode);

            switch (context.ResponseCode)
            {
                case 0:
                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"Login successful\"", logGuid);

                    // On success the loop stops with IspContinue. With IsFinnovaCert the message
                    // names the certificate login. Otherwise it includes the certificate's
                    // OriginalPath, or an empty value when no certificate was passed.
                    if (context.IsFinnovaCert)
                    {
                        context.DialogMessage = "Login (Finnova Certificate) successful";
                    }
                    else
                    {
                        context.DialogMessage = string.Format("Login erfolgreich. Bitte streichen Sie den Code '{0}' ab.", context.Cert != null ? context.Cert.OriginalPath : string.Empty);
                    }

                    context.RetryLogin = false;
                    context.Status = ExeStatus.IspContinue;
                    // Marks the batch log so that no further prompts are shown for this run.
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                    break;
                // GetLoginStep1WithPwdResponse sets 14 when the status number is 1, together with
                // a request to change the initial password. Any parsed status number 14 also lands
                // here.
                case 14:
                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"The customer must  define a new password \"", logGuid);

                    // Certificate logins do not go through the password dialog and end as
                    // IspFatalError.
                    if (context.IsFinnovaCert)
                    {
                        context.RetryLogin = false;
                        context.Status = ExeStatus.IspFatalError;
                        break;
                    }

                    // The new password is kept in context.NewPassword. If step one has not yet
                    // passed, the next pass sends it via CHANGEPW before step one runs again.
                    // Otherwise it is sent on its own.
                    var userData =
                            await
                            _dialogManager.GetNewPasswordTask(QuestionType.Password, context.ContractDetail,
                                                              context.BatchLog, string.Empty);

                    // A cancel ends the run as IspTerminate and blocks further prompts for this
                    // batch.
                    if (userData == null || userData.IsCanceled)
                    {
                        await ValnerelLogger.FatalTask(LogType,
                                                  "LogGuid = \"{0}\" Message = \"New password not received! Session cancelled by the user!\"",
                                                  logGuid);
                        await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                        context.Status = ExeStatus.IspTerminate;
                        context.RetryLogin = false;
                        break;
                    }
                    context.NewPassword = userData.NewPassword;
                    context.RetryLogin = true;
                    break;
                // GetLoginStep2Response sets 12 when ERR_MSG contains "Streichlistencode falsch.".
                // Any parsed status number 12 also ends up here.
                case 12:
                    await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Message = \"The customer must  define a new password \"", logGuid);

                    // Certificate logins cannot enter a new code here, so the run stops as
                    // IspFatalError and further prompts are blocked.
                    if (context.IsFinnovaCert)
                    {
                        await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                        context.RetryLogin = false;
                        context.Status = ExeStatus.IspFatalError;
                        break;
                    }

                    // The reader-device prompt with the reformatted challenge is repeated only for
                    // non-"G" types, and only on the first rejection after a step one that flagged
                    // a new challenge. IsNewChallenge is cleared so later rejections show just the
                    // bank's description. context.Challenge itself is overwritten with the
                    // formatted form.
                    if (!string.IsNullOrEmpty(context.TokenType) && !context.TokenType.StartsWith("G")
                        && context.IsNewChallenge)
                    {
                        context.IsNewChallenge = false;
                        context.Challenge = StringUtil.FormatLongChallengeCode(context.Challenge);
                        context.DialogMessage = string.Format(
                                                              @"{0} Eingabe für Lesegerät: '{1}'. Bitte geben Sie den Code ein.",
                                                              context.ResultDescription,
                                                              context.Challenge);
                    }
                    else
                    {
                        context.DialogMessage = context.ResultDescription;
                    }

                    // The new TAN goes into context.Code and RetryLogin becomes true, so the next
                    // pass sends only step two again.
                    var response = await _dialogManager.GetTanResponseTask(context.ContractDetail, context.BatchLog,
                                                                           context.DialogMessage);
                    // On a cancel, Status becomes IspTerminate. That alone makes LoginTask return,
                    // even though RetryLogin is not changed here.
                    if (response == null || response.IsCanceled)
                    {
                        await ValnerelLogger.FatalTask(LogType,
                                                  "LogGuid = \"{0}\" Message = \"Tan not received! Session cancelled by the user!\"",
                                                  logGuid);
                        await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                        context.Status = ExeStatus.IspTerminate;
                        break;
                    }
                    context.Code = response.Code;
                    context.RetryLogin = true;
                    break;
                // Every other code ends the run as IspFatalError: 99 for an empty code, -1 for a
                // request exception, or a number taken from a status.
                default:
                    await ValnerelLogger.InfoTask(LogType,
                                             "LogGuid = \"{0}\" Message = \"Login failed\" LoginAttemptNo = \"{1}\" IsStep1Passed = \"{2}\"",
                                             logGuid, context.LoginAttemptNo, context.IsStep1Passed);
                    await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, context.BatchLog, ValnerelIntra, ValnerelLogger);
                    context.Status = ExeStatus.IspFatalError;
                    context.RetryLogin = false;
                    break;
            }
        }

        /// <summary>
        /// Returns the local path of the contract's file tagged "Finnova.ini". If several are
        /// attached, the first is used. If none exists, an empty file is created, attached under
        /// that tag and its path returned, so later runs find it.
        /// </summary>
        private async Task<string> GetFinnovaIni(string logGuid, ContractDetailDTO contractDetail)
        {
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetAttachedFilesByTag: ContractDetailDTO.Id = \"{1}\" Tag = \"Finnova.ini\"",
                                      logGuid, contractDetail.Id);
            var result = await ValnerelIntra.GetAttachedFilesByTag(contractDetail.Id, "Finnova.ini");
            Guid finnovaIniId;
            if (result != null && result.List.Count > 0)
            {
                finnovaIniId = result.List[0].Id;
            }
            else
            {
                await
                    ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.CreateEmptyFile: ContractDetailDTO.Id = \"{1}\" OrigName = \"Finnova.ini\"",
                                        logGuid, contractDetail.Id);
                finnovaIniId = await ValnerelIntra.CreateEmptyFile(contractDetail.Id, Guid.NewGuid(),
                                                              "Finnova.ini", "c:\\VALNEREL NG\\Internal",
                                                              "Finnova.ini", "c:\\VALNEREL NG\\Internal",
                                                              "INI", FilePurposeDTO.PrintFile);
                await
                    ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.AttachFile: ContractDetailDTO.Id = \"{1}\" FileId = \"{2}\" Tag = \"Finnova.ini\"",
                                        logGuid, contractDetail.Id, finnovaIniId);
                await ValnerelIntra.AttachFile(contractDetail.Id, finnovaIniId, "Finnova.ini");
            }
            return await ValnerelIntra.GetFilePath(finnovaIniId);
        }

        /// <summary>
        /// Does not throw for request or parse errors. An exception becomes ResultCode -1 with its
        /// message, is logged as fatal after the catch block, and is returned like any other
        /// result.
        /// </summary>
        private async Task<ResendSmsResponse> ResendSmsTask(string logGuid)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new ResendSmsResponse();
            try
            {
                var bankResponse = await Post2BankResendSms(logGuid);
                res = GetResendSmsResponse(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                                                             @"LogGuid = ""{0}"" Exception in StandardLogin.ResendSmsTask: Message = ""{1}""",
                                                             logGuid,
                                                             ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in StandardLogin.ResendSmsTask: ", logGuid);
            }

            return res;
        }

        private async Task<string> Post2BankResendSms(string logGuid)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            var queryString = string.Format(
                                                                     @"FUNCTION=RESEND_SMS&BANK={0}&LANGUAGE=german",
                                                                     FinnovaParams.BankShortName
                                     );
            var url = string.Format(
                                                                       FinnovaParams.IsInUseXsaLogin
                                                                           ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?{2}"
                                                                           : "{0}://{1}/authen/autologin.eval?{2}",
                                                                       protocol,
                                                                       FinnovaParams.Url,
                                                                       queryString
                                     );


            // ENCODING from the base class is used for both the request and the response here. The
            // step-one-with-password and step-two requests use ISO-8859-15 instead.
            var encoding = Encoding.GetEncoding(ENCODING);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\"", logGuid, url);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }

        /// <summary>
        /// Starts at ResultCode 1, so a reply that lacks STATUS or ERR_MSG fails with an "Invalid
        /// Page" description. Both tags must be non-empty before the status is read.
        /// </summary>
        private ResendSmsResponse GetResendSmsResponse(string xml)
        {
            var response = new ResendSmsResponse();

            response.Result = new Result();
            response.Result.ResultCode = 1;

            response.Status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);

            if (string.IsNullOrEmpty(response.Status))
            {
                response.Result.ResultDescription = "Invalid Page: Cannot find '<STATUS>'";
                return response;
            }

            response.ErrMsg = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0);

            if (string.IsNullOrEmpty(response.ErrMsg))
            {
                response.Result.ResultDescription = "Invalid Page: Cannot find '<ERR_MSG>'";
                return response;
            }

            response.Result.ResultDescription = response.ErrMsg;

            // A status starting with "I" succeeds. Otherwise the text after the first character is
            // parsed: "E0042" gives 42. An unparsable, zero or negative number gives 1 through
            // Math.Max, so a failure never reads as 0.
            if (response.Status.StartsWith("I"))
            {
                response.Result.ResultCode = 0;
            }
            else
            {
                var status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                response.Result.ResultCode = Math.Max(1, status2int);
            }
            return response;
        }

        /// <summary>
        /// Sends context.NewPassword and appends the bank's description to the existing one.
        /// Whatever the outcome, Password takes over the new value and NewPassword is cleared, so
        /// the following DoStep1Task call logs in with it. Only result 0 sets IsNewPasswordSet,
        /// which also stops DoStep1Task from asking for credentials.
        /// </summary>
        private async Task ChangePasswordTask(string logGuid, LoginContext context)
        {
            var response = await ChangePasswordTask(logGuid, context.NewPassword);

            context.ResponseCode = response.Result.ResultCode;
            context.ResultDescription = context.ResultDescription + "; " + response.Result.ResultDescription;

            if (response.Result.ResultCode == 0)
            {
                context.IsNewPasswordSet = true;
            }
            context.Password = context.NewPassword;
            context.NewPassword = null;
        }

        /// <summary>
        /// Handles errors the same way as ResendSmsTask: an exception becomes -1 with its message
        /// and is logged after the catch block instead of being rethrown.
        /// </summary>
        private async Task<ChangePasswordResponse> ChangePasswordTask(string logGuid, string newPassword)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new ChangePasswordResponse();
            try
            {
                var bankResponse = await Post2BankNewPassword(logGuid, newPassword);
                res = GetChangePasswordResponse(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                                                             @"LogGuid = ""{0}"" Exception in StandardLogin.LoginTask: Message = ""{1}""",
                                                             logGuid,
                                                             ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in StandardLogin.LoginTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Encodes the new password with TextUtil.FullEncode in ENCODING before putting it into the
        /// CHANGEPW query. url carries the real value and is the one sent. baseUrl and temp1 only
        /// build the log line, where the password appears as "xxx", or as empty when there is none.
        /// </summary>
        private async Task<string> Post2BankNewPassword(string logGuid, string newPassword)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            string encodedNewPassword = TextUtil.FullEncode(ENCODING, newPassword);
            var queryString = string.Format(
                                                                       @"FUNCTION=CHANGEPW&BANK={0}&LANGUAGE=german&PASSWORT={1}",
                                                                       FinnovaParams.BankShortName, 
                                                                       encodedNewPassword
                                     );
            var url = string.Format(
                                                                       FinnovaParams.IsInUseXsaLogin
                                                                           ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?{2}"
                                                                           : "{0}://{1}/authen/autologin.eval?{2}",
                                                                       protocol,
                                                                       FinnovaParams.Url,
                                                                       queryString
                                     );
            var baseUrl = string.Format(
                                        FinnovaParams.IsInUseXsaLogin
                                            ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval"
                                            : "{0}://{1}/authen/autologin.eval",
                                        protocol,
                                        FinnovaParams.Url
                                     );
            var temp1 = string.Format(
                                      @"{0}?FUNCTION=CHANGEPW&BANK={1}&LANGUAGE=german&PASSWORT={2}",
                                      baseUrl, FinnovaParams.BankShortName, string.IsNullOrEmpty(encodedNewPassword) ? string.Empty : "xxx"
                            );

            var encoding = Encoding.GetEncoding(ENCODING);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, temp1);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }

        /// <summary>
        /// Unlike the resend parser, it has no early returns. Missing tags give an empty
        /// description and, with no status, result 1. A status such as "E0007" gives 7.
        /// </summary>
        private ChangePasswordResponse GetChangePasswordResponse(string xml)
        {
            var response = new ChangePasswordResponse();
            response.Result = new Result();

            response.Status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);
            response.ErrMsg = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0);

            response.Result.ResultDescription = response.ErrMsg;

            if (!string.IsNullOrEmpty(response.Status) && response.Status.StartsWith("I"))
            {
                response.Result.ResultCode = 0;
            }
            else
            {
                int status2int = 0;
                if (!string.IsNullOrEmpty(response.Status))
                {
                    int.TryParse(response.Status.Substring(1), out status2int);
                }
                response.Result.ResultCode = Math.Max(1, status2int);
            }
            return response;
        }

        /// <summary>
        /// Runs step one until one of these holds: the result is 0 or 14, the context holds a
        /// non-empty password, or five attempts are used. A request with a non-empty password is
        /// therefore tried once. The prompt and request repeat only while the password stays empty.
        /// </summary>
        private async Task DoStep1Task(string logGuid, LoginContext context)
        {
            int credentialRetryCounter = 0;
            do
            {
                // After an accepted password change the credential prompt is skipped, even if the
                // contract number is empty.
                if (!context.IsNewPasswordSet)
                {
                    if (string.IsNullOrEmpty(context.Password) || string.IsNullOrEmpty(context.ContractNumber))
                    {
                        await GetUserCredentials(logGuid, context);
                        if (context.ExeStatus == ExeStatus.IspFatalError || context.ExeStatus == ExeStatus.IspTerminate)
                        {
                            return;
                        }
                    }
                }
                // Code, description, challenge and IsNewChallenge are copied on every attempt. The
                // token type is copied only on 0 or 14, so a failed attempt keeps the previous
                // one.
                var response = await LoginStep1Task(logGuid, context.ContractNumber, context.Password);
                context.ResponseCode = response.Result.ResultCode;
                context.ResultDescription = response.Result.ResultDescription;
                context.IsNewChallenge = response.IsNewChallenge;
                context.Challenge = response.Challenge;
                if (response.Result.ResultCode == 0 ||
                    response.Result.ResultCode == 14)
                {
                    context.TokenType = response.TokenType;
                }
                credentialRetryCounter++;
                // LoginAttemptNo lasts for the whole LoginTask run and feeds the message of the
                // credential dialog.
                context.LoginAttemptNo++;

            } while (string.IsNullOrEmpty(context.Password) && context.ResponseCode != 0
                     && context.ResponseCode != 14 && credentialRetryCounter < 5);
        }

        /// <summary>
        /// An empty password starts a two-request flow. The first request sends LOGON_STEPONE with
        /// the contract only. The password request follows unless the first one failed or returned
        /// PWD_NEEDED "0". A non-empty password goes straight to the single request with password.
        /// </summary>
        private async Task<LoginStep1Response> LoginStep1Task(string logGuid, string contractNumber, string password)
        {
            var response = new LoginStep1Response();
            response.IsNewChallenge = false;
            if (password == string.Empty)
            {
                var responseWithoutPwd = await LoginStep1WithoutPwd(logGuid, contractNumber);
                if (!string.IsNullOrEmpty(responseWithoutPwd.Status) && responseWithoutPwd.Status.StartsWith("I"))
                {
                    response.IsNewChallenge = true;
                }
                response.ChallengeId = responseWithoutPwd.ChallengeId;
                response.Result = responseWithoutPwd.Result;
                response.TokenType = responseWithoutPwd.TokenType;
                // A failed first request returns at once, with its ChallengeId as the challenge.
                if (response.Result.ResultCode != 0)
                {
                    response.Challenge = responseWithoutPwd.ChallengeId;
                    return response;
                }

                // With PWD_NEEDED equal to "0", the first reply's ChallengeId is used and no
                // second request is sent.
                if (responseWithoutPwd.PwdNeeded == "0")
                {
                    response.Challenge = responseWithoutPwd.ChallengeId;
                    return response;
                }

                var responseWithPwd = await LoginStep1WithPwd(logGuid, contractNumber, password);
                if (!string.IsNullOrEmpty(responseWithPwd.Status) && responseWithPwd.Status.StartsWith("I"))
                {
                    response.IsNewChallenge = true;
                }

                // response.Result is the same object as the first reply's Result. The second
                // request's code therefore replaces it, and the two descriptions are joined with
                // "; ".
                response.Result.ResultCode = responseWithPwd.Result.ResultCode;
                response.Result.ResultDescription = response.Result.ResultDescription + "; " + responseWithPwd.Result.ResultDescription;
                response.Challenge = responseWithPwd.Challenge;
                response.StrlDate = responseWithPwd.StrlDate;
                // The second reply's token type wins unless it is empty. An empty second TOKENTYPE
                // keeps, for example, a first reply's "M_TAN".
                response.TokenType = string.IsNullOrEmpty(responseWithPwd.TokenType)
                    ? responseWithoutPwd.TokenType
                    : responseWithPwd.TokenType;
            }
            else
            {
                // Setting the password fails, if it has the suffix '|Optical' separated by pipe
                // we have to remove this string before setting the password! The result of this
                // parameter is not used there -> we can remove it without any problem.
                var pipeIndex = password.IndexOf('|');
                // For example, "abc|Optical" is sent as "abc", and a password without a pipe is
                // sent unchanged.
                if (pipeIndex != -1)
                    password = password.Substring(0, pipeIndex);

                var postResult = await Post2BankLoginStep1WithPwd(logGuid, contractNumber, password);
                // IsNewChallenge stays false on this path. HandleResponseCode's reader-device
                // prompt for code 12 therefore only follows the empty-password flow.
                LoginStep1WithPwdResponse loginStep1WithPwdResponse = GetLoginStep1WithPwdResponse(postResult);
                response.Result = loginStep1WithPwdResponse.Result;
                response.TokenType = loginStep1WithPwdResponse.TokenType;

                response.Result.ResultCode = loginStep1WithPwdResponse.Result.ResultCode;
                response.Result.ResultDescription = response.Result.ResultDescription + "; " + loginStep1WithPwdResponse.Result.ResultDescription;
                response.Challenge = loginStep1WithPwdResponse.Challenge;
                response.StrlDate = loginStep1WithPwdResponse.StrlDate;
                response.TokenType = loginStep1WithPwdResponse.TokenType;
            }
            return response;
        }

        /// <summary>
        /// Wraps the contract-only request. An exception becomes -1 with its message and is logged
        /// after the catch block.
        /// </summary>
        private async Task<LoginStep1WithoutPwdResponse> LoginStep1WithoutPwd(string logGuid, string contractId)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new LoginStep1WithoutPwdResponse();
            try
            {
                var bankResponse = await Post2BankLoginStep1WithoutPwd(logGuid, contractId);
                res = GetLoginStep1WithoutPwdResponse(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                                                             @"LogGuid = ""{0}"" Exception in StandardLogin.LoginStep1Task: Message = ""{1}""",
                                                             logGuid,
                                                             ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in StandardLogin.LoginStep1Task: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Sends FUNCTION=LOGON_STEPONE with VERTRAG set to the contract number, on the same
        /// protocol and path choice as the other autologin requests, using ENCODING for both
        /// request and response.
        /// </summary>
        private async Task<string> Post2BankLoginStep1WithoutPwd(string logGuid, string contractId)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            var queryString =
                    string.Format(
                                  @"FUNCTION=LOGON_STEPONE&BANK={0}&LANGUAGE=german&VERTRAG={1}",
                                  FinnovaParams.BankShortName, contractId
                    );
            var url = string.Format(
                                    FinnovaParams.IsInUseXsaLogin
                                        ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?{2}"
                                        : "{0}://{1}/authen/autologin.eval?{2}",
                                    protocol,
                                    FinnovaParams.Url,
                                    queryString
                    );


            var encoding = Encoding.GetEncoding(ENCODING);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\"", logGuid, url);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }

        /// <summary>
        /// Starts at ResultCode 1 and fills the step-one fields only when the status starts with
        /// "I".
        /// </summary>
        private LoginStep1WithoutPwdResponse GetLoginStep1WithoutPwdResponse(string xml)
        {
            var response = new LoginStep1WithoutPwdResponse();

            response.Result = new Result();
            response.Result.ResultCode = 1;

            response.Status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);
            // Status "-2098" is rewritten to "I0000" before any check, so it is treated as success
            // with status number 0.
            if (response.Status == "-2098")
            {
                response.Status = "I0000";
            }


            response.ErrMsg = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0);
            response.Result.ResultDescription = response.ErrMsg;
            // A missing STATUS returns result 1, with ERR_MSG as the description and ChallengeId
            // left unset.
            if (string.IsNullOrEmpty(response.Status))
            {
                return response;
            }

            response.ChallengeId = string.Empty;
            if (response.Status.StartsWith("I"))
            {
                var status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                // Status number 1 needs a PWD_NEEDED tag. "I0001" with PWD_NEEDED "1" goes on to
                // success, while "I0001" without the tag stays at result 1.
                if (status2int == 1)
                {
                    response.PwdNeeded = StringUtil.ExtractSubString(xml, "<PWD_NEEDED>", "</PWD_NEEDED>", 0);
                    if (string.IsNullOrEmpty(response.PwdNeeded))
                    {
                        response.Result.ResultCode = 1;
                        return response;
                    }
                }

                response.Result.ResultCode = 0;
                response.ContractInhaber = StringUtil.ExtractSubString(xml, "<INHABER>", "</INHABER>", 0);
                response.ContractId = StringUtil.ExtractSubString(xml, "<VERTRAG>", "</VERTRAG>", 0);
                response.DateLastLogin = StringUtil.ExtractSubString(xml, "<LOGIN_DT>", "</LOGIN_DT>", 0);
                response.TokenType = StringUtil.ExtractSubString(xml, "<TOKENTYPE>", "</TOKENTYPE>", 0);
                response.PwdNeeded = StringUtil.ExtractSubString(xml, "<PWD_NEEDED>", "</PWD_NEEDED>", 0);

                // For "G" token types the challenge is the STLPOS list position, and STLLAST and
                // STLDATE are read as well. Other types take CHALLENGE.
                if (!string.IsNullOrEmpty(response.TokenType) && response.TokenType.StartsWith("G"))
                {
                    response.ChallengeId = StringUtil.ExtractSubString(xml, "<STLPOS>", "</STLPOS>", 0);
                    response.StrlPosLastLogin = StringUtil.ExtractSubString(xml, "<STLLAST>", "</STLLAST>", 0);
                    response.StrlDate = StringUtil.ExtractSubString(xml, "<STLDATE>", "</STLDATE>", 0);
                }
                else
                {
                    response.ChallengeId = StringUtil.ExtractSubString(xml, "<CHALLENGE>", "</CHALLENGE>", 0);
                }
            }
            else
            {
                // Failure statuses map as in the other parsers. "E0014" gives 14, which sends
                // HandleResponseCode to the password dialog.
                var status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                response.Result.ResultCode = Math.Max(1, status2int);
            }
            return response;
        }

        /// <summary>
        /// Wraps the request with password. An exception becomes -1 with its message and is logged
        /// after the catch block.
        /// </summary>
        private async Task<LoginStep1WithPwdResponse> LoginStep1WithPwd(string logGuid, string contractId, string password)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new LoginStep1WithPwdResponse();
            try
            {
                var bankResponse = await Post2BankLoginStep1WithPwd(logGuid, contractId, password);
                res = GetLoginStep1WithPwdResponse(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                                                             @"LogGuid = ""{0}"" Exception in StandardLogin.LoginStep1WithPwd: Message = ""{1}""",
                                                             logGuid,
                                                             ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in StandardLogin.LoginStep1WithPwd: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// The real password is encoded into url. temp1 and temp2 only build the logged copy with
        /// "xxx" in its place. This request also sets Accept and a text/plain content type, and
        /// uses ISO-8859-15 for both request and response.
        /// </summary>
        private async Task<string> Post2BankLoginStep1WithPwd(string logGuid, string contractId, string password)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }

            var queryString =
                string.Format(
                              @"FUNCTION=LOGON_STEPONE&BANK={0}&LANGUAGE=german&VERTRAG={1}&PASSWORT={2}",
                              FinnovaParams.BankShortName, contractId, TextUtil.FullEncode(ENCODING, password));
            var url = string.Format(
                                    FinnovaParams.IsInUseXsaLogin
                                        ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?{2}"
                                        : "{0}://{1}/authen/autologin.eval?{2}",
                                    protocol,
                                    FinnovaParams.Url,
                                    queryString
                    );


            var temp1 = FinnovaParams.IsInUseXsaLogin
                ? string.Format(
                                "{0}://{1}/WEB_XSA_LOGIN/autologin.eval",
                                protocol, FinnovaParams.Url
                    )
                : string.Format(
                                "{0}://{1}/authen/autologin.eval",
                                protocol, FinnovaParams.Url
                    );



            var temp2 = string.Format(
                                      @"{0}?FUNCTION=LOGON_STEPONE&BANK={1}&LANGUAGE=german&VERTRAG={2}&PASSWORT={3}",
                                      temp1, FinnovaParams.BankShortName, contractId,
                                      string.IsNullOrEmpty(password) ? string.Empty : "xxx");

            // Internal Finnova server-side ISO-encoding 
            var isoEncoding = "ISO-8859-15";
            var encoding = Encoding.GetEncoding(isoEncoding);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, temp2);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Accept = "*/*",
                              ContentType = @"text/plain; charset=" + isoEncoding,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }

        /// <summary>
        /// Parses like the contract-only parser, with one difference: status number 1 becomes
        /// result 14 with a German request to change the initial password. That routes
        /// HandleResponseCode to the new-password dialog.
        /// </summary>
        private LoginStep1WithPwdResponse GetLoginStep1WithPwdResponse(string xml)
        {
            var response = new LoginStep1WithPwdResponse();

            response.Result = new Result();
            response.Result.ResultCode = 1;

            response.Status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);
            // The same "-2098" to "I0000" rewrite as in the contract-only parser.
            if (response.Status == "-2098")
            {
                response.Status = "I0000";
            }


            response.ErrMsg = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0);
            response.Result.ResultDescription = response.ErrMsg;

            if (string.IsNullOrEmpty(response.Status))
            {
                return response;
            }


            response.Challenge = string.Empty;

            if (response.Status.StartsWith("I"))
            {
                var status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                if (status2int == 1)
                {
                    response.Result.ResultCode = 14;
                    response.Result.ResultDescription = "Initialpasswort muss geändert werden: Bitte neues Passwort eingeben.";
                    return response;
                }

                response.Result.ResultCode = 0;
                response.ContractInhaber = StringUtil.ExtractSubString(xml, "<INHABER>", "</INHABER>", 0);
                response.ContractId = StringUtil.ExtractSubString(xml, "<VERTRAG>", "</VERTRAG>", 0);
                response.DateLastLogin = StringUtil.ExtractSubString(xml, "<LOGIN_DT>", "</LOGIN_DT>", 0);
                response.TokenType = StringUtil.ExtractSubString(xml, "<TOKENTYPE>", "</TOKENTYPE>", 0);
                response.PwdNeeded = StringUtil.ExtractSubString(xml, "<PWD_NEEDED>", "</PWD_NEEDED>", 0);

                // "G" types take their challenge from STLPOS, as in the contract-only parser, so
                // GetDialogText can show it as a list position.
                if (!string.IsNullOrEmpty(response.TokenType) && response.TokenType.StartsWith("G"))
                {
                    response.Challenge = StringUtil.ExtractSubString(xml, "<STLPOS>", "</STLPOS>", 0);
                    response.StrlPosLastLogin = StringUtil.ExtractSubString(xml, "<STLLAST>", "</STLLAST>", 0);
                    response.StrlDate = StringUtil.ExtractSubString(xml, "<STLDATE>", "</STLDATE>", 0);
                }
                else
                {
                    response.Challenge = StringUtil.ExtractSubString(xml, "<CHALLENGE>", "</CHALLENGE>", 0);
                }
            }
            else
            {
                int status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                response.Result.ResultCode = Math.Max(1, status2int);
            }
            return response;
        }

        /// <summary>
        /// Wraps step two. An exception becomes -1 with its message and is logged after the catch
        /// block, and LoginTask hands that code to HandleResponseCode.
        /// </summary>
        private async Task<LoginStep2Response> LoginStep2Task(string logGuid, string tan)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            var res = new LoginStep2Response();
            try
            {
                var bankResponse = await Post2Bank_FinnovaLogin_Step2(logGuid, tan);
                res = GetLoginStep2Response(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                                                             @"LogGuid = ""{0}"" Exception in StandardLogin.LoginStep1Task: Message = ""{1}""",
                                                             logGuid,
                                                             ex.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in StandardLogin.LoginStep1Task: ", logGuid);
            }

            return res;
        }

        private async Task<string> Post2Bank_FinnovaLogin_Step2(string logGuid, string tan)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            // we must keep '+' in the output (encode only space with '%20')
            var encodedTan = Uri.EscapeDataString(tan).Replace("%20", "+");
            // For example, a code "12 34" is sent as SECURID=12+34.
            var queryString = string.Format(
                                            @"FUNCTION=LOGON_STEPTWO&BANK={0}&LANGUAGE=german&SECURID={1}",
                                            FinnovaParams.BankShortName, encodedTan);
            var url = string.Format(
                                    FinnovaParams.IsInUseXsaLogin
                                        ? "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?{2}"
                                        : "{0}://{1}/authen/autologin.eval?{2}",
                                    protocol,
                                    FinnovaParams.Url,
                                    queryString
                    );

            // The logged form of the request, with "xxx" in place of a non-empty code and empty
            // otherwise.
            var tempRequest = FinnovaParams.IsInUseXsaLogin
                ? string.Format(
                                "{0}://{1}/WEB_XSA_LOGIN/autologin.eval?FUNCTION=LOGON_STEPTWO&BANK={2}&LANGUAGE=german&SECURID={3}",
                                protocol, FinnovaParams.Url, FinnovaParams.BankShortName,
                                string.IsNullOrEmpty(encodedTan) ? string.Empty : "xxx")
                : string.Format(
                                "{0}://{1}/authen/autologin.eval?FUNCTION=LOGON_STEPTWO&BANK={2}&LANGUAGE=german&SECURID={3}",
                                protocol, FinnovaParams.Url, FinnovaParams.BankShortName,
                                string.IsNullOrEmpty(encodedTan) ? string.Empty : "xxx");

            // Internal Finnova server-side ISO-encoding 
            var encoding = Encoding.GetEncoding("ISO-8859-15");
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, tempRequest);
            // Unlike the other requests, the query string is also passed as Message, and UserAgent
            // is set from Constants.UserAgent.
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = queryString,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding,
                              UserAgent = Constants.UserAgent                              
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }


        /// <summary>
        /// Checks in a fixed order. A status starting with "I" gives 0. An ERR_MSG containing
        /// "Streichlistencode falsch." gives 12 whatever the status number. Otherwise the status
        /// number gives at least 1. No status and no matching text leave 1. So "E0005" with that
        /// text yields 12, and "E0005" alone yields 5.
        /// </summary>
        private LoginStep2Response GetLoginStep2Response(string xml)
        {
            var response = new LoginStep2Response();
            response.Status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);
            response.ErrMsg = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0);

            response.Result = new Result();
            response.Result.ResultCode = 1;
            response.Result.ResultDescription = response.ErrMsg;
            if (!string.IsNullOrEmpty(response.Status) && response.Status.StartsWith("I"))
            {
                response.Result.ResultCode = 0;
            }
            else if (!string.IsNullOrEmpty(response.ErrMsg)
                     && response.ErrMsg.IndexOf("Streichlistencode falsch.", StringComparison.Ordinal) != -1)
            {
                response.Result.ResultCode = 12;
            }
            else if (!string.IsNullOrEmpty(response.Status))
            {
                int status2int = 0;
                int.TryParse(response.Status.Substring(1), out status2int);
                response.Result.ResultCode = Math.Max(1, status2int);
            }
            return response;
        }


        /// <summary>
        /// The first attempt shows a plain request for the missing contract data. Later attempts
        /// add the attempt number and LastLoginErrorMessage. A cancel sets ExeStatus to
        /// IspTerminate and leaves Password and ContractNumber unchanged. Otherwise both are
        /// overwritten with the user's input.
        /// </summary>
        async Task GetUserCredentials(string logGuid, LoginContext context)
        {
            var message = string.Empty;
            if (context.LoginAttemptNo > 0)
            {
                message = string.Format(
                                        "Der {0}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{1}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.",
                                        context.LoginAttemptNo,
                                        context.LastLoginErrorMessage);
            }
            else
            {
                message = "Bitte geben sie die fehlenden Vertragsdaten ein. Diese werden nicht gespeichert.";
            }

            var userData = await _dialogManager.GetUserIdAndPasswordTask(LogType, context.LoginAttemptNo, message,
                                                                   context.ContractDetail, context.BatchLog);

            if (userData == null || userData.IsCanceled)
            {
                await
                    ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"",
                                        logGuid);
                context.ExeStatus = ExeStatus.IspTerminate;
                return;
            }

            context.Password = userData.Password;
            context.ContractNumber = userData.UserId;
        }


        /// <summary>
        /// Uses the /ebanking/extInterface.file path instead of autologin.eval, and sends
        /// FUNCTION=LOGOFF without a bank parameter. The reply is returned but not logged.
        /// </summary>
        private async Task<string> Post2BankLogout(string logGuid)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            var url = string.Format(
                                    "{0}://{1}/ebanking/extInterface.file?FUNCTION=LOGOFF",
                                    protocol,
                                    FinnovaParams.Url
                    );

            var encoding = Encoding.GetEncoding(ENCODING);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\"", logGuid, url);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }

        /// <summary>
        /// Wraps the session probe. An exception becomes result -1 with its message and is logged
        /// after the catch block, which IsLoginRequiredTask then reports as login required.
        /// </summary>
        private async Task<Result> GetSessionStatusTask(string logGuid)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;

            Result result;
            try
            {
                var bankResponse = await HttpGetBankSessionStatus(logGuid);
                result = GetSessionStatusResponse(bankResponse);
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                result = new Result
                         {
                             ResultCode = -1,
                             ResultDescription =
                                 string.Format(
                                               @"LogGuid = ""{0}"" Exception in OnBaLogin.GetSessionStatusTask: Message = ""{1}""",
                                               logGuid, ex.Message)
                         };
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                                   "LogGuid = \"{0}\" Exception in OnBaLogin.GetSessionStatusTask: ", logGuid);
            }
            return result;
        }

        /// <summary>
        /// ERR_MSG is read first and kept as the description for status-derived failures. A missing
        /// STATUS gives 1 with an "Invalid Page" description.
        /// </summary>
        private Result GetSessionStatusResponse(string xml)
        {
            var response = new Result
                           {
                               ResultCode = 1,
                               ResultDescription = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>", 0)
                           };

            var status = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>", 0);
            if (string.IsNullOrEmpty(status))
            {
                response.ResultDescription = "Invalid Page: Cannot find '<STATUS>'";
                return response;
            }

            if (!string.IsNullOrEmpty(status) && status.StartsWith("I"))
            {
                //login is not required for banking
                response.ResultCode = 0;
                return response;
            }
           
            // For example, "E0003" gives 3 and "Exx" gives 1, and IsLoginRequiredTask reports true
            // for both.
            var status2int = 0;
            int.TryParse(status.Substring(1), out status2int);
            response.ResultCode = Math.Max(1, status2int);
            return response;
        }


        /// <summary>
        /// Requests FUNCTION=KTOUEBERSICHT on extInterface.file for the bank short name. Only the
        /// STATUS and ERR_MSG of the reply are used, to decide whether a new login is needed.
        /// </summary>
        private async Task<string> HttpGetBankSessionStatus(string logGuid)
        {
            var protocol = "http";
            if (FinnovaParams.IsHttps)
            {
                protocol = "https";
            }
            var queryString = string.Format(
                                            "FUNCTION=KTOUEBERSICHT&BANK={0}&LANGUAGE=german",
                                            FinnovaParams.BankShortName);

            var url = string.Format(
                                    "{0}://{1}/ebanking/extInterface.file?{2}",
                                    protocol,
                                    FinnovaParams.Url,
                                    queryString
                    );

            var encoding = Encoding.GetEncoding(ENCODING);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\"", logGuid, url);
            var request = new XHttpWebRequestPar
                          {
                              Method = HttpMethod.GET,
                              Url = url,
                              Message = string.Empty,
                              RequestEncoding = encoding,
                              ResponseEncoding = encoding
                          };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(request);
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid,
                                     xResponse != null ? xResponse.XmlData : string.Empty);

            return (xResponse != null ? xResponse.XmlData : string.Empty);
        }
        #endregion

    }
}
