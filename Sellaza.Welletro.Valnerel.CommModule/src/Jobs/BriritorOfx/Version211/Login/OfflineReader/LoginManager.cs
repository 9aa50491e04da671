/*
 * Drives a bank login that uses an offline card reader. LoginTask posts an empty form to the
 * configured URL and expects a contract-number dialog back, then posts the contract number and
 * expects a sign dialog carrying up to three challenge parts. It shows those parts to the user
 * through the dialog manager and posts the code the user enters back in two-character pieces. Each
 * step returns a LoginResultWithOfflineReader whose Result code (0 success, -1 bank error, 9 or 99
 * internal failure) LoginTask maps to an ExeStatus, stopping at the first failure. The private
 * post helpers share the _url field: each dialog post retargets it, and LogoutTask later posts an
 * OFX sign-off to whatever _url last held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login.OfflineReader;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Properties;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.OfflineReader
{
    /// <summary>
    /// Implements ILogin on top of BriritorBase, whose ValnerelLogger, LogType, ValnerelIntra and
    /// SpecificPlatform members are used throughout.
    /// </summary>
    public class LoginManager : BriritorBase, ILogin
    {
        /// <summary>
        /// Shows the code-entry dialog to the user in GetCodeTask; it is set once in the
        /// constructor.
        /// </summary>
        private DialogManager _dialogManager;
        /// <summary>
        /// Connection settings held by reference. URL, proxy, user agent and language code are read
        /// from it, and Post2Bank() writes RedirectUrl back into the same object.
        /// </summary>
        private BriritorOfxParams _briritorOfxParams;
        /// <summary>
        /// Target of the next post. It starts as the configured URL and is reset to it at the start
        /// of every LoginTask. Each dialog post replaces it with the dialog's target, so LogoutTask
        /// and the redirect check in SendChallenge see the last target used.
        /// </summary>
        private string _url;

        /// <summary>
        /// Hands the platform, logger, log type and intra service to the base class and keeps the
        /// params and dialog manager for the login steps.
        /// </summary>
        public LoginManager(IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BriritorOfxParams briritorOfxParams, DialogManager dialogManager, IValnerelIntraService valnerelIntra)
            : base(valnerelIntra, specificPlatform, valnerelLogger, logType)
        {
            _briritorOfxParams = briritorOfxParams;
            _url = _briritorOfxParams.Url;
            _dialogManager = dialogManager;
        }

        /// <summary>
        /// Runs the login steps in order and returns on the first failing one. Only the path that
        /// reaches SendChallenge sets the no-more-user-interaction flag. Exceptions from the user
        /// dialog are not caught here and reach the caller.
        /// </summary>
        public async Task<ExeResult> LoginTask(ContractDetailDTO contract, BatchLogDTO batchLog)
        {
            var exeResult = new ExeResult();
            // Reset so that a second login on the same instance starts from the configured URL,
            // not from a dialog target left behind by an earlier run.
            _url = _briritorOfxParams.Url;
            // EstablishConnection turns exceptions into a code 99 result instead of throwing.
            LoginResultWithOfflineReader loginResult = await EstablishConnection();

            // Any non-zero code from the first post is fatal, because no usable dialog came back
            // to continue with.
            if (loginResult.Result.ResultCode != 0)
            {
                exeResult.Result.ResultCode = loginResult.Result.ResultCode;
                exeResult.Result.ResultDescription = loginResult.Result.ResultDescription;
                exeResult.BankResponse = loginResult.Error;
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            // The dialog from the first reply supplies the target URL and the form layout for the
            // contract-number post.
            loginResult = await SendContractNumber(loginResult.Dialog, contract.Number);

            if (loginResult.Result.ResultCode != 0)
            {
                exeResult.Result.ResultCode = loginResult.Result.ResultCode;
                exeResult.Result.ResultDescription = loginResult.Result.ResultDescription;
                // Code -1 means the bank's reply carried an error and counts as an ordinary
                // failure. Codes 9 and 99 mean the expected dialog or reply was missing and are
                // fatal.
                exeResult.Status = (loginResult.Result.ResultCode == -1 ? ExeStatus.Failed : ExeStatus.IspFatalError);
                exeResult.BankResponse = loginResult.Error;
                return exeResult;
            }
            // Guards the GetChallenge call below; the same dialog is also the target of the final
            // challenge post.
            if (loginResult.Dialog == null)
            {
                exeResult.Result.ResultCode = 9;
                exeResult.Result.ResultDescription = "Unexpectedly pseudodialog is NULL.";
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            Challenge challenge = loginResult.Dialog.GetChallenge();
            // At least one of the three challenge parts must be non-empty. For example, a non-null
            // challenge whose parts are all empty still ends here with code 99.
            if (challenge == null ||(string.IsNullOrEmpty(challenge.Challenge1) &&  string.IsNullOrEmpty(challenge.Challenge2) && string.IsNullOrEmpty(challenge.Challenge3)))
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = "Challenge is not received!";
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            // Waits for user input; the dialog shows the challenge and collects the code.
            CodeResponse codeResponse = await GetCodeTask(contract, batchLog, challenge);
            // A null response is logged as a missing code and IsCanceled as a user cancel. Both
            // end with IspTerminate, code 99 and the same description.
            if (codeResponse == null || codeResponse.IsCanceled)
            {
                await ValnerelLogger.ErrorTask(LogType, codeResponse == null ? "TAN / CODE not received!" : "Session canceled by the user!");
                exeResult.Status = ExeStatus.IspTerminate;
                exeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                exeResult.Result.ResultCode = 99;
                return exeResult;
            }
            // Reached when the user pressed OK but the Code field came back empty, or the field
            // was absent from the returned dialog.
            if (string.IsNullOrEmpty(codeResponse.Code))
            {
                await ValnerelLogger.ErrorTask(LogType, "TAN / CODE not received!");
                exeResult.Status = ExeStatus.IspTerminate;
                exeResult.Result.ResultDescription = "TAN / CODE not received!";
                exeResult.Result.ResultCode = 99;
                return exeResult;
            }

            // The code is cut into up to four two-character responses before it is posted.
            ChallengeResponse response = GetChallengeResponse(codeResponse.Code);
            // SendChallenge posts to the same dialog that carried the challenge.
            loginResult = await SendChallenge(loginResult.Dialog, response);

            exeResult.Result.ResultCode = loginResult.Result.ResultCode;
            exeResult.Result.ResultDescription = loginResult.Result.ResultDescription;
            // Unlike the earlier steps, any non-zero code here, including 9 and 99, yields Failed
            // rather than IspFatalError.
            exeResult.Status = loginResult.Result.ResultCode == 0 ? ExeStatus.OK : ExeStatus.Failed;
            exeResult.BankResponse = loginResult.Error;

            // Set "no more user interaction" flag
            await BatchLogUtil.SetNoMoreUserInteractionTask(LogType, batchLog, ValnerelIntra, ValnerelLogger);

            return exeResult;
        }

        /// <summary>
        /// Builds the Login dialog page and waits for the user's answer through the dialog manager.
        /// It turns the answer into a CodeResponse: IsCanceled when Cancel or no button came back,
        /// otherwise Code taken from the editable Code field. Any exception is logged and then
        /// rethrown with its original stack trace.
        /// </summary>
        private async Task<CodeResponse> GetCodeTask(ContractDetailDTO contract, BatchLogDTO batchLog, Challenge challenge)
        {
            CodeResponse dialogResponse = null;
            ExceptionDispatchInfo capturedException = null;
            // For parts "12", "34" and "56", info is "12 34 56" for the dialog text and value is
            // "123456" for the read-only input field.
            string info = challenge.Challenge1 + " " + challenge.Challenge2 + " " + challenge.Challenge3;
            string value = challenge.Challenge1 + challenge.Challenge2 + challenge.Challenge3;
            string dialogText = string.Format(StringResource.CardPinDialogText, info, value);

            // Page layout: two read-only header lines, a prompt line, the BankData group, the
            // button bar, then a Communication group holding the formatted challenge text.
            var xmlDialog = new MetaXchangeDTO();
            xmlDialog.MetaPage = new MetaDataPageDTO();
            xmlDialog.MetaPage.PageName = "Login";
            xmlDialog.MetaPage.Title = StringResource.LoginTitleDialogText;
            xmlDialog.Buttons = new MetaDataButtonsDTO();
            xmlDialog.Buttons.Items = new List<MetaDataChoiceDTO.Item>();
            xmlDialog.MetaPage.Items = new List<MetaDataBaseDTO>();
            xmlDialog.MetaPage.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.HttpsCommunicationDialogText,
                InfoText = "BRIRITOR AG",
                IsReadOnly = true

            });
            xmlDialog.MetaPage.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.CommunicationTypeDialogText,
                InfoText = "BRIRITOR e-banking",
                IsReadOnly = true
            });
            xmlDialog.MetaPage.Items.Add(new MetaDataBaseDTO
            {
                InfoText = StringResource.LoginWithTypeDialogText
            });

            // The reply parsing below searches for the PropertyName "BankData", so the two must
            // match.
            var groupBankData = new MetaDataGroupDTO { Items = new List<MetaDataBaseDTO>(), PropertyName = "BankData" };
            groupBankData.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.AccessPermissionDialogText
            });
            groupBankData.Items.Add(new MetaDataBaseDTO
            {
                Label = StringResource.ContractDialogText,
                InfoText = contract.Number
            });
            // Read-only field showing the joined challenge parts.
            groupBankData.Items.Add(new MetaDataStringDTO
            {
                Label = StringResource.InputDialogText,
                Data = value,
                IsReadOnly = true
            });
            // The only editable field. Its PropertyName "Code" is the key read back from the
            // returned dialog.
            groupBankData.Items.Add(new MetaDataStringDTO
            {
                Label = StringResource.CodeDialogText,
                PropertyName = "Code"
            });

            xmlDialog.MetaPage.Items.Add(groupBankData);

            // The button items are shared. Each is added to this list and also set as Cancel or
            // Default on xmlDialog.Buttons, whose own Items list stays empty.
            var buttons = new MetaDataButtonsDTO();
            buttons.Items = new List<MetaDataChoiceDTO.Item>();
            var buttonsParent = buttons;

            var item = new MetaDataChoiceDTO.Item();
            item.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            item.Name = StringResource.CancelDialogText;
            buttonsParent.Items.Add(item);
            buttonsParent.Cancel = item;
            // The reply check compares against the Cancel item's key to detect cancellation.
            xmlDialog.Buttons.Cancel = item;

            item = new MetaDataChoiceDTO.Item();
            item.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            item.Name = "OK";
            buttonsParent.Items.Add(item);
            buttonsParent.Default = item;
            xmlDialog.Buttons.Default = item;

            // The button object is also placed among the page items, so the buttons sit both in
            // the page and in xmlDialog.Buttons.
            xmlDialog.MetaPage.Items.Add(buttonsParent);
            var grpCommunication = new MetaDataGroupDTO { Items = new List<MetaDataBaseDTO>(), Label = StringResource.Communication };
            grpCommunication.Items.Add(new MetaDataBaseDTO
            {
                InfoText = dialogText
            });

            xmlDialog.MetaPage.Items.Add(grpCommunication);

            try
            {
                // The task is awaited on the next line, so nothing runs between starting and
                // awaiting it.
                var dialogTask = _dialogManager.GetUserInputByValnerelIntraTask(xmlDialog, batchLog);

                MetaXchangeDTO dialog = await dialogTask;

                // Buttons.Data holds the pressed button; a null Data is handled like Cancel.
                if (dialog.Buttons.Data != null && dialog.Buttons.Data.Key != MetaXchangeConverter.BUTTON_CANCEL_KEY)
                {
                    // First throws if the returned page lacks the BankData group, which lands in
                    // the catch below. A missing Code field only leaves Code null.
                    dialogResponse = new CodeResponse();
                    //first metadata contains what we need: bankdata
                    MetaDataStringDTO code =
                        dialog.MetaPage.Items.OfType<MetaDataGroupDTO>()
                            .First(d => d.PropertyName == "BankData")
                            .Items.OfType<MetaDataStringDTO>()
                            .FirstOrDefault(d => d.PropertyName == "Code");
                    // Code stays null when the field is absent, and LoginTask reports that as a
                    // missing code.
                    if (code != null)
                    {
                        dialogResponse.Code = code.Data;
                    }
                }
                else
                {
                    dialogResponse = new CodeResponse();
                    dialogResponse.IsCanceled = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is only captured here; it is logged and rethrown after the try
                // block.
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            
            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "Exception in GetUserInputTask: ");

                // Throw keeps the original stack trace. LoginTask has no handler around
                // GetCodeTask, so the exception leaves the login.
                capturedException.Throw(); // Rethrow the original exception
            }

            await ValnerelLogger.DebugTask(LogType.LogByBatchLogId, "Exit GetUserInputTask");
            return dialogResponse;
        }

        /// <summary>
        /// Not supported for the offline reader, as for the access key.
        /// </summary>
        public Task<bool> IsLoginRequiredTask()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends an OFX sign-off for the contract to the current _url and ignores the reply. Errors
        /// while building or posting the request are logged as fatal but not rethrown.
        /// </summary>
        public async Task LogoutTask(ContractDetailDTO contract)
        {
            await ValnerelLogger.DebugTask(LogType, "Entered LoginManager.LogoutTask");
            ExceptionDispatchInfo capturedException = null;
            try
            {
                var request = new OfxLogOutRequest();
                request.SignOnMsgsRqV1 = new SignonRequestMessageSetV1();
                request.SignOnMsgsRqV1.SignOnRequest = new SignonRequest(contract.Number, _briritorOfxParams,
                    isLogOut: true);
                // Posts to _url, which after a login points at the last dialog target rather than
                // necessarily the configured URL.
                await Post2BankTask(request);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await
                    ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                        "Exception in LoginManager.LogoutTask ");
            }
            await ValnerelLogger.DebugTask(LogType, "Exit LoginManager.LogoutTask");
        }

        //splits the code the user on the card and hand into 4 2-digit responses
        private ChallengeResponse GetChallengeResponse(string code)
        {
            // Takes non-overlapping two-character matches from the start. "12345678" gives "12",
            // "34", "56", "78", while "12345" gives "12", "34" and drops the trailing "5". Pieces
            // beyond the fourth are ignored below.
            var bytePieces = (from Match m in Regex.Matches(code, @".{2}") where m.Success select m.Value).ToList();

            // Every response starts empty, so missing pieces are posted as empty strings rather
            // than null.
            var response = new ChallengeResponse();
            response.Response1 = string.Empty;
            response.Response2 = string.Empty;
            response.Response3 = string.Empty;
            response.Response4 = string.Empty;

            if (bytePieces.Count > 0)
            {
                response.Response1 = bytePieces[0];
            }
            if (bytePieces.Count > 1)
            {
                response.Response2 = bytePieces[1];
            }
            if (bytePieces.Count > 2)
            {
                response.Response3 = bytePieces[2];
            }
            if (bytePieces.Count > 3)
            {
                response.Response4 = bytePieces[3];
            }

            return response;
        }


        //connect to the bank and retrieve initial login screen
        private async Task<LoginResultWithOfflineReader> EstablishConnection()
        {
            // Posts an empty form to the configured URL and checks that the reply is the
            // AuthGetContractNrDialog. Problems come back as Result code 99 in the returned
            // object. Exceptions are logged and turned into such a result rather than rethrown.
            ExceptionDispatchInfo capturedException = null;
            Result result = new Result();

            try
            {
                string responseText = await Post2Bank();
                LoginResultWithOfflineReader loginresult = new LoginResultWithOfflineReader(responseText);
                // An empty reply sets code 99, but processing continues to the dialog-name check.
                // If that check also fails, its description replaces this one.
                if (string.IsNullOrEmpty(responseText))
                {
                    result.ResultCode = 99;
                    result.ResultDescription = "PseudoDialog is NULL!";
                }
                //is the login dialog correct?
                if (loginresult.Dialog.GetDialogName() != "AuthGetContractNrDialog")
                {
                    result.ResultCode = 99;
                    result.ResultDescription = "The form AuthGetContractNrDialog NOT received!";
                }

                // The parsed dialog is returned together with the code, whether or not a check
                // failed.
                loginresult.Result = result;

                return loginresult;
            }
            catch (WebException ex)
            {
                // Web failures and other exceptions both get code 99 and differ only in the
                // description prefix.
                capturedException = ExceptionDispatchInfo.Capture(ex);

                result.ResultCode = 99;
                result.ResultDescription = $"WebException in LoginManager.EstablishConnection: Message = \"{ex.Message}\"";
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                result.ResultCode = 99;
                result.ResultDescription = $"Exception in LoginManager.EstablishConnection: Message = \"{ex.Message}\"";
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "Exception in LoginManager.EstablishConnection: ");
            }

            // After an exception the returned object wraps an empty string instead of a bank
            // reply.
            var lr = new LoginResultWithOfflineReader(string.Empty);
            lr.Result = result;
            return lr;
        }

        //send contract number to bank
        private async Task<LoginResultWithOfflineReader> SendContractNumber(PseudoDialogWithOfflineReader dialog, string contractNumber)
        {
            // Posts the contract number into the first dialog and expects the AuthSignDialog in
            // reply. The bank-error check runs last, so it takes precedence: it sets code -1,
            // which LoginTask treats as a plain failure, and copies the error into the result.
            ExceptionDispatchInfo capturedException = null;
            Result result = new Result();
            LoginResultWithOfflineReader loginResult;

            try
            {
                string responseText = await Post2Bank(dialog, contractNumber);
                if (string.IsNullOrEmpty(responseText))
                {
                    result.ResultCode = 99;
                    result.ResultDescription = "PseudoDialog is NULL!";
                }
                loginResult = new LoginResultWithOfflineReader(responseText);

                //is the login dialog correct?
                if (loginResult.Dialog.GetDialogName() != "AuthSignDialog")
                {
                    result.ResultCode = 99;
                    result.ResultDescription = "The form AuthSignDialog NOT received!";
                }

                // For example, a reply that is not the AuthSignDialog but carries an error ends
                // with -1 and the bank's code and message, not with 99.
                var errorBank = loginResult.Dialog.GetError();
                if (errorBank != null)
                {
                    result.ResultCode = -1;
                    result.ResultDescription = $"ErrorCode = \"{errorBank.Code}\" ErrorMessage = \"{errorBank.Message}\"";
                    loginResult.Error = errorBank;
                }

                loginResult.Result = result;

                return loginResult;
            }
            catch (WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                result.ResultCode = 99;
                result.ResultDescription = $"WebException in LoginManager.SendContractNumber: Message = \"{ex.Message}\"";
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                result.ResultCode = 99;
                result.ResultDescription = $"Exception in LoginManager.SendContractNumber: Message = \"{ex.Message}\"";
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "Exception in LoginManager.SendContractNumber: ");
            }

            loginResult = new LoginResultWithOfflineReader(string.Empty);
            loginResult.Result = result;
            return loginResult;

        }

        /// <summary>
        /// Posts the four challenge responses and judges success from the HTTP outcome. A 200 reply
        /// with no XML body counts as logged in when its redirect target, or else the current _url,
        /// contains "empty.html". Any other reply defaults to code 9, or -1 when the parsed dialog
        /// carries a bank error.
        /// </summary>
        private async Task<LoginResultWithOfflineReader> SendChallenge(PseudoDialogWithOfflineReader dialog, ChallengeResponse response)
        {
            ExceptionDispatchInfo capturedException = null;
            // Created up front so that the catch blocks have an object to attach the 99 result to.
            var loginResult = new LoginResultWithOfflineReader(string.Empty);

            try
            {
                var webResponse = await Post2BankChallenge(dialog, response.Response1, response.Response2, response.Response3, response.Response4);

                // Post2BankChallenge passes on a null platform response unchanged.
                if (webResponse == null)
                {
                    loginResult = new LoginResultWithOfflineReader(string.Empty);
                    loginResult.Result = new Result();
                    loginResult.Result.ResultCode = 9;
                    loginResult.Result.ResultDescription = "Internal fatal error.";
                    return loginResult;
                }

                if (webResponse.StatusCode == System.Net.HttpStatusCode.OK && string.IsNullOrEmpty(webResponse.XmlData))
                {
                    // _url here is the dialog target just set by Post2BankChallenge, so without a
                    // redirect the check runs against the URL that was posted to.
                    string url = _url;
                    if (!String.IsNullOrEmpty(webResponse.RedirectUrl))
                    {
                        //update redirectUrl
                        url = webResponse.RedirectUrl;
                    }
                    // Ordinal substring test, so a URL containing "empty.html" anywhere matches. A
                    // 200 reply with no body and no such URL falls through to the code 9 path
                    // below.
                    if (url.IndexOf("empty.html", StringComparison.Ordinal) != -1)
                    {
                        loginResult = new LoginResultWithOfflineReader(string.Empty);
                        loginResult.Result = new Result();
                        loginResult.Result.ResultCode = 0;
                        loginResult.Result.ResultDescription = "Logged in.";
                        return loginResult;
                    }
                }
                // Also reached for non-200 replies; code 9 stays unless the parsed dialog reports
                // a bank error.
                loginResult = new LoginResultWithOfflineReader(webResponse.XmlData);
                Result result = new Result();
                loginResult.Result = result;
                loginResult.Result.ResultCode = 9;
                loginResult.Result.ResultDescription = "Login failed.";
                if (loginResult.Dialog != null)
                {
                    loginResult.Error = loginResult.Dialog.GetError();
                    if (loginResult.Error != null)
                    {
                        loginResult.Result.ResultCode = -1;
                        loginResult.Result.ResultDescription = $"ErrorCode = \"{loginResult.Error.Code}\" ErrorMessage = \"{loginResult.Error.Message}\"";
                    }
                }

                return loginResult;
            }
            catch (WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                loginResult.Result = new Result();
                loginResult.Result.ResultCode = 99;
                loginResult.Result.ResultDescription = $"WebException in LoginManager.SendChallenge: Message = \"{ex.Message}\"";
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                loginResult.Result = new Result();
                loginResult.Result.ResultCode = 99;
                loginResult.Result.ResultDescription = $"Exception in LoginManager.SendChallenge: Message = \"{ex.Message}\"";
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "Exception in LoginManager.SendChallenge: ");
            }

            return loginResult;
        }

        /// <summary>
        /// First post of a login: an empty body to the configured URL. Redirects are not followed,
        /// so the redirect location comes back in the response. The log line shows _url, which
        /// LoginTask has just reset to that same configured URL.
        /// </summary>
        private async Task<string> Post2Bank()
        {
            await ValnerelLogger.InfoTask(
                LogType,
                "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\"",
                _url, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser);

            var acceptLanguage = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);

            // Shared by all four posts except URL, body, content type and user agent: HTTP/1.0
            // without keep-alive, TLS 1.2, UTF-8 in both directions and no automatic redirects.
            var requestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = _briritorOfxParams.Url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                ContentType = "application/x-www-form-urlencoded",
                Message = string.Empty,
                RequestEncoding = System.Text.Encoding.UTF8,
                ResponseEncoding = System.Text.Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = acceptLanguage,
                KeepAlive = false,
                ProtocolVersion = XHelper.ServiceContracts.Data.XHttpWebRequestPar.ProtocolVersionHttp.Version10,
                ConnectionLimit = int.MaxValue,
                TlsVersion = "tls1.2"
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(requestPar);

            await ValnerelLogger.InfoTask(LogType,
                "StatusCode = \"{0}\" RedirectUrl = \"{1}\" HttpDump = \"{2}\"",
                xResponse != null ? xResponse.StatusCode.ToString() : string.Empty,
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.HttpDump : string.Empty);

            // The redirect target is stored on the params object passed to the constructor;
            // SendChallenge reads redirects from its own response instead.
            if (xResponse != null && !string.IsNullOrEmpty(xResponse.RedirectUrl))
            {
                _briritorOfxParams.RedirectUrl = xResponse.RedirectUrl;

                await ValnerelLogger.InfoTask(LogType,
                    "RedirectUrl \"{0}\" was cached",
                    _briritorOfxParams.RedirectUrl);
            }

            // A null platform response yields an empty string, which EstablishConnection reports
            // as code 99.
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        /// <summary>
        /// Posts the contract number into the given dialog. _url is first replaced by the dialog's
        /// target, and later posts and LogoutTask use that value too.
        /// </summary>
        private async Task<string> Post2Bank(PseudoDialogWithOfflineReader dialog, string contractNumber)
        {
            _url = dialog.GetTarget();
            var httpBody = dialog.GetRequest(contractNumber);

            await ValnerelLogger.InfoTask(LogType,
                "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\"",
                _url, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser);

            // The body is rebuilt with "*****" in place of the contract number so that only the
            // masked form reaches the log; an empty number stays empty.
            var maskedHttpBody = dialog.GetRequest(string.IsNullOrEmpty(contractNumber) ? string.Empty : "*****");
            var acceptLanguage = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);

            await ValnerelLogger.InfoTask(LogType,
                "HttpBody =\"{0}\"",
                maskedHttpBody);

            var requestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = _url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = System.Text.Encoding.UTF8,
                ResponseEncoding = System.Text.Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = acceptLanguage,
                KeepAlive = false,
                ProtocolVersion = XHelper.ServiceContracts.Data.XHttpWebRequestPar.ProtocolVersionHttp.Version10,
                ConnectionLimit = int.MaxValue,
                TlsVersion = "tls1.2"
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(requestPar);

            await ValnerelLogger.InfoTask(LogType,
                "StatusCode = \"{0}\" RedirectUrl = \"{1}\" HttpDump = \"{2}\" Response =\"{3}\"",
                xResponse != null ? xResponse.StatusCode.ToString() : string.Empty,
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.HttpDump : string.Empty,
                xResponse != null ? xResponse.XmlData : string.Empty);

            // A null response again becomes an empty string, which SendContractNumber flags.
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        /// <summary>
        /// Posts the four challenge responses into the dialog and retargets _url like the
        /// contract-number post. It returns the whole response because SendChallenge needs its
        /// status code and redirect URL as well as the body.
        /// </summary>
        private async Task<XHttpWebResponse> Post2BankChallenge(PseudoDialogWithOfflineReader dialog,
            string response1,
            string response2,
            string response3,
            string response4)
        {
            _url = dialog.GetTarget();
            var httpBody = dialog.GetRequest(response1, response2, response3, response4);

            await ValnerelLogger.InfoTask(LogType,
                "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\"",
                _url, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser);

            // Each non-empty response is logged as "****" and each empty one stays empty, so the
            // log shows which of the four were filled.
            string maskedHttpBody = dialog.GetRequest(
                string.IsNullOrEmpty(response1) ? string.Empty : "****",
                string.IsNullOrEmpty(response2) ? string.Empty : "****",
                string.IsNullOrEmpty(response3) ? string.Empty : "****",
                string.IsNullOrEmpty(response4) ? string.Empty : "****");

            var acceptLanguage = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);

            await ValnerelLogger.InfoTask(LogType,
                " HttpBody =\"{0}\"",
                maskedHttpBody);

            var requestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = _url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = System.Text.Encoding.UTF8,
                ResponseEncoding = System.Text.Encoding.UTF8,
                UserAgent = _briritorOfxParams.UserAgent,
                Accept = "*/*",
                AcceptLanguage = acceptLanguage,
                KeepAlive = false,
                ProtocolVersion = XHelper.ServiceContracts.Data.XHttpWebRequestPar.ProtocolVersionHttp.Version10,
                ConnectionLimit = int.MaxValue,
                TlsVersion = "tls1.2"
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(requestPar);

            await ValnerelLogger.InfoTask(LogType,
                "StatusCode = \"{0}\" RedirectUrl = \"{1}\" HttpDump = \"{2}\" Response =\"{3}\"",
                xResponse != null ? xResponse.StatusCode.ToString() : string.Empty,
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.HttpDump : string.Empty,
                xResponse != null ? xResponse.XmlData : string.Empty);

            // May be null; SendChallenge maps that to code 9.
            return xResponse;
        }

        /// <summary>
        /// The logout request is OFX XML sent as application/x-ofx with the fixed BriritorOfxConstants
        /// user agent. The login posts are form-encoded and use the configured agent instead.
        /// </summary>
        private async Task<string> Post2BankTask(OfxLogOutRequest request)
        {
            // The sign-off request is serialized to UTF-8 XML. In the log it is replaced entirely
            // by "*****" when non-empty.
            var httpBody = XmlUtil.Serialize(request, System.Text.Encoding.UTF8);

            await ValnerelLogger.InfoTask(LogType,
                "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" RequestMessage = \"{3}\"",
                _url, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser, string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            var acceptLanguage = GetLanguageHeaderValue(_briritorOfxParams.LanguageCode);

            var requestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = _url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                ContentType = "application/x-ofx",
                Message = httpBody,
                RequestEncoding = System.Text.Encoding.UTF8,
                ResponseEncoding = System.Text.Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                Accept = "*/*",
                AcceptLanguage = acceptLanguage,
                KeepAlive = false,
                ProtocolVersion = XHelper.ServiceContracts.Data.XHttpWebRequestPar.ProtocolVersionHttp.Version10,
                ConnectionLimit = int.MaxValue,
                TlsVersion = "tls1.2"
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(requestPar);

            await ValnerelLogger.InfoTask(LogType,
                "StatusCode = \"{0}\" RedirectUrl = \"{1}\" HttpDump = \"{2}\" Response =\"{3}\"",
                xResponse != null ? xResponse.StatusCode.ToString() : string.Empty,
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.HttpDump : string.Empty,
                xResponse != null ? xResponse.XmlData : string.Empty);

            // LogoutTask discards this value.
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }
    }

}
