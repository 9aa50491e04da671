/*
 * Runs one DirectNet banking session for a batch log. It builds the HTTP, file and login managers
 * around one shared HTTP manager, drives the interactive login loop, and lists, downloads,
 * confirms or uploads files, handing e-document downloads to a separate handler. Every server
 * request here takes the current TransactionIdCounter from the shared session data and increments
 * it afterwards, so calls must run one after another on the same instance. LogoutTask sets the
 * counter back to zero. Login repeats DoLoginTask, each pass acting on the request code and the
 * server's result code, until a pass clears RetryLogin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet.SessionTypes;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    public class Dxi
    {
        #region "Fields"

        /// <summary>
        /// Session state shared with EDocsHandler. Its TransactionIdCounter starts at zero, is
        /// passed to each server call and is incremented right after. Its seed delegate is
        /// GetTransactionId.
        /// </summary>
        private SessionSharedData _sharedData;
        private DxiLoginManager _loginMng;
        private DxiFileManager _dxiFileMng;
        private FileManager _fileManager;
        /// <summary>
        /// The same instance is handed to both the file manager and the login manager, so the
        /// OverrideUrl set in the constructor is on the object they are given.
        /// </summary>
        private DxiHttpManager _httpRequestMng;
        private IValnerelLogManager _valnerelLogger;
        private IValnerelIntraService _valnerelIntra;
        private BatchLogDTO _batchLog;
        private DirectNetContractDTO _directNetContractDto;
        private LogType _logType;
        private IHelperManager _specificPlatform;
        private DxiParams _dxiParams;
        /// <summary>
        /// Gates the error dialog that LoginTask shows after a failed login.
        /// </summary>
        private Boolean _isErrorMessagingEnabled;

        #endregion

        #region "Properties"
        #endregion

        #region "Events"
        #endregion

        #region "Constructors"

        /// <summary>
        /// Builds every manager at once from the platform's configuration. directNetContractDto
        /// must be non-null, since its Contract is read while building the login manager.
        /// </summary>
        public Dxi(IHelperManager specificPlatform, string languageCode, string vendorApp, string vendorVersion,
            IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, BatchLogDTO batchLog,
            DirectNetContractDTO directNetContractDto, LogType logType)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntra = valnerelIntra;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            // The proxy and the test override URL come from isclnt.config.txt in the working
            // directory. An empty override leaves the HTTP manager's URL as it is.
            var proxy = _specificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", String.Empty, ".\\isclnt.config.txt");
            var overrideurl = _specificPlatform.ConfigManager.GetProfileValue("DirectNetTest", "OverrideUrl", String.Empty, ".\\isclnt.config.txt");
            var proxySettings = new ProxySettings(specificPlatform);
            // Created first because the file manager and the login manager constructors both take
            // it.
            _httpRequestMng = new DxiHttpManager(specificPlatform, valnerelLogger, proxy, null, logType);
            if (!string.IsNullOrEmpty(overrideurl)) {
                _httpRequestMng.OverrideUrl = overrideurl;
            }

            _dxiFileMng = new DxiFileManager(specificPlatform, languageCode, vendorApp, vendorVersion,
                _httpRequestMng, valnerelIntra, valnerelLogger, logType);
            _fileManager = new FileManager(specificPlatform, _valnerelIntra, valnerelLogger, logType);
            _batchLog = batchLog;
            _directNetContractDto = directNetContractDto;
            _loginMng = new DxiLoginManager(languageCode, vendorApp, vendorVersion, _httpRequestMng, valnerelIntra, valnerelLogger,
                specificPlatform, logType, batchLog, _directNetContractDto.Contract, _fileManager);
            // A new session starts its counter at zero. GetTransactionIdWithSeed lets session code
            // build transaction IDs from a seed and this counter through GetTransactionId.
            _sharedData = new SessionSharedData();
            _sharedData.TransactionIdCounter = 0;
            _sharedData.GetTransactionIdWithSeed = GetTransactionId;
            // Reads the same config file as above, so it must run after _specificPlatform is
            // assigned.
            _dxiParams = GetDxiParams(languageCode, vendorApp, vendorVersion);
            var messageEnabledStr = _specificPlatform.ConfigManager.GetProfileValue("DirectNet",
                "IsErrorMessageEnabled", "N", ".\\isclnt.config.txt");
            // ToUpper makes "y" count as well. Any other value, including the default "N", keeps
            // the dialog off.
            _isErrorMessagingEnabled = (messageEnabledStr.ToUpper() == "Y");
        }
        #endregion

        #region Public Methods and operators

        /// <summary>
        /// Uses the ESR file-list request as a probe and reports login as required when its result
        /// code is 0, 102 or 121. Any other code returns false. The probe uses one transaction ID
        /// whatever the outcome.
        /// </summary>
        public async Task<Boolean> IsLoginRequiredTask()
        {
            await
                _valnerelLogger.DebugTask(_logType,
                    "Entered IsLoginRequiredTask: TransactionIdCounter = \"{0}\" Call DownloadEsrFileListTask",
                    _sharedData.TransactionIdCounter);

            TransactionResult result =
                await _dxiFileMng.DownloadEsrFileListTask(_sharedData.TransactionIdCounter).ConfigureAwait(false);
            // Incremented even when the call fails, so the next request gets a new ID.
            _sharedData.TransactionIdCounter++;
            Boolean isRequired = result.ResultCode == 0 || result.ResultCode == 102 || result.ResultCode == 121;
            await _valnerelLogger.DebugTask(_logType, "Exit IsLoginRequiredTask: IsLoginRequired = \"{0}\"",
                    isRequired).ConfigureAwait(false);
            return isRequired;
        }

        /// <summary>
        /// Repeats DoLoginTask until a pass leaves RetryLogin false, calling request.Update after
        /// each pass with the result and the 1-based attempt number. The loop sets no attempt limit
        /// of its own. If the final status is not IspOk and error messages are enabled, it shows an
        /// error with the server message or the generic login-failed text. It then returns the last
        /// status, code and message as an ExeResult.
        /// </summary>
        public async Task<ExeResult> LoginTask(LoginRequest request)
        {
            if (request == null) {
                throw new ArgumentNullException("request", "LoginRequest is mandatory parameter!");
            }

            var loginAttempt = 0;
            LoginResult result;

            do {
                result =
                    await DoLoginTask(request).ConfigureAwait(false);
                loginAttempt++;
                // Update also runs on the final pass, before the loop condition is tested.
                request.Update(result, loginAttempt);
            } while (result.RetryLogin);

            if (result.Status != ExeStatus.IspOk && _isErrorMessagingEnabled)
            {
                var message = string.Empty;
                var header = StringResource.LoginFailed;

                // An empty or null server message falls back to the generic LoginFailed text,
                // which is also used as the header.
                if (!string.IsNullOrEmpty(result.Message))
                {
                    message = result.Message;
                }
                else
                {
                    message = StringResource.LoginFailed;
                }

                // The dialog is tied to the request's batch log item. The ExeResult built below is
                // the same whether or not the dialog is shown.
                await _loginMng.GetErrorMessage(header, message, request.BatchLogItem);
            }

            var returnValue = new ExeResult
            {
                Status = result.Status,
                Result = new Contracts.BankProtocols.Result
                {
                    ResultCode = result.ResultCode,
                    ResultDescription = result.Message
                }
            };
            return returnValue;
        }

        /// <summary>
        /// Resets the counter only after the logout call returns, so the logout request still uses
        /// the session's current ID. A later login starts again from zero.
        /// </summary>
        public async Task<TransactionResult> LogoutTask()
        {
            var result = await _loginMng.LogoutTask().ConfigureAwait(false);
            _sharedData.TransactionIdCounter = 0;
            return result;
        }

        /// <summary>
        /// Delegates to the file manager and does not touch the shared transaction counter in this
        /// class.
        /// </summary>
        public async Task<ExeResult> UploadFileTask(ContractDetailDTO contractDetailDto, BatchLogItemDTO item)
        {
            return await _dxiFileMng.UploadTask(contractDetailDto, item);
        }

        /// <summary>
        /// Routes by batch log item type. Both statement formats go to DownloadFileTask.
        /// E-documents go to a new EDocsHandler given the same shared session data, so it continues
        /// the same transaction counter. Any other type throws NotSupportedException.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            switch (batchLogItem.Type) {
                case SessionTypeDTO.StatementsXml:
                case SessionTypeDTO.StatementsMt940:
                    return await DownloadFileTask(contractDetail, batchLogItem);
                case SessionTypeDTO.EDocuments:
                    var handler = new EDocsHandler(_valnerelIntra, _specificPlatform, _valnerelLogger, _logType, _fileManager, _dxiParams, _sharedData);
                    return await handler.Download(contractDetail, batchLogItem);
                }

            throw new NotSupportedException("Not supported batch log item type in  Dxi.cs!");
        }

        #endregion

        #region Private Methods and operators

        /// <summary>
        /// Downloads all listed statement files of one format into a single target file. It lists
        /// the files, fetches each one, writes or appends its content through a timestamped side
        /// file, and optionally confirms each on the server. It then merges the side file into the
        /// target and passes the target to ConfirmReceivedFile. A null result after the loop means
        /// no entry failed, and that becomes IspContinue with code 0.
        /// </summary>
        private async Task<ExeResult> DownloadFileTask(ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var logGuid = Guid.NewGuid().ToString();

            await _valnerelLogger.DebugTask(_logType,
                "LogGuid = \"{0}\" Entered Dxi.DownloadFileTask: BatchLogItemDTO.Id = \"{1}\" BatchLogItemDTO.Type = \"{2}\" TransactionIdCounter = \"{3}\"",
                logGuid, batchLogItem.Id, batchLogItem.Type, _sharedData.TransactionIdCounter).ConfigureAwait(false);

            // Repeats the type check of ExecuteTask, so a direct call with any other type logs a
            // fatal entry and throws before a target file is requested.
            if (batchLogItem.Type != SessionTypeDTO.StatementsXml)
            {
                if (batchLogItem.Type != SessionTypeDTO.StatementsMt940)
                {
                    await
                        _valnerelLogger.FatalTask(LogType.Application,
                            "LogGuid = \"{0}\" Exception in Dxi.DownloadFileTask: Message = \"BatchLogItemDTO.Type not supported!\"",
                            logGuid);
                    throw new NotSupportedException("BatchLogItemDTO.Type not supported!");
                }
            }

            // The target path comes from the file manager for this contract and item, with purpose
            // A320Result. It is fixed before the list call.
            CommModuleFileInfo file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(
                                                            contractDetail, batchLogItem, FilePurposeDTO.A320Result);
            // The side file sits in the same folder with the current ticks before the extension,
            // so it does not clash with the target. For example, C:\data\stmt.xml with ticks 1234
            // becomes C:\data\stmt_1234.xml.
            var fileNamePlain = Path.GetFileNameWithoutExtension(file4DownloadedContent.FullFilePath) + "_" +
                                DateTime.Now.Ticks +
                                Path.GetExtension(file4DownloadedContent.FullFilePath);

            fileNamePlain = Path.Combine(Path.GetDirectoryName(file4DownloadedContent.FullFilePath), fileNamePlain);

            ExeResult result = new ExeResult();
            DxiResponse<List<FileListEntry>> fileList;
            // XML statements use the ESR list call and status mapping, MT940 the MT940 ones. Only
            // for XML does a no-more-data status delete the target file again.
            if (batchLogItem.Type == SessionTypeDTO.StatementsXml)
            {
                fileList =
                    await _dxiFileMng.GetEsrFileListTask(_sharedData.TransactionIdCounter).ConfigureAwait(false);
                result.Status = DxiFileManager.GetEsrExeStatus(fileList.Result.ResultCode);
                if (result.Status == ExeStatus.IspNoMoreData)
                {
                    await _fileManager.DeleteFileTask(file4DownloadedContent.FullFilePath);
                }
            }
            else
            {
                fileList =
                    await _dxiFileMng.GetMt940FileListTask(_sharedData.TransactionIdCounter).ConfigureAwait(false);
                result.Status = DxiFileManager.GetMt940ExeStatus(fileList.Result.ResultCode);
            }
            
            // One increment covers the list call for either format.
            _sharedData.TransactionIdCounter++;
            // Writes into the Result object that ExeResult already holds, so ExeResult must create
            // it in its constructor.
            result.Result.ResultCode = fileList.Result.ResultCode;
            result.Result.ResultDescription = fileList.Result.ResultDescription;

            // Any non-OK list status, no-more-data included, returns at once and skips the merge
            // and ConfirmReceivedFile.
            if (result.Status != ExeStatus.IspOk)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: Status = \"{1}\"",
                    logGuid, result.Status).ConfigureAwait(false);
                return result;
            }

            // Null marks that no failure has happened so far. The loop sets it only on an error,
            // and the code after the loop turns a null into success.
            result = null;

            // Each entry uses one transaction ID for the fetch and, when confirmation is required,
            // one more for UpdateFileStatus.
            foreach (FileListEntry fileListEntry in fileList.Data)
            {
                DxiResponse<DxFileResponse> fileRes = null;
                switch (batchLogItem.Type) {
                    case SessionTypeDTO.StatementsXml: {
                        fileRes =
                            await _dxiFileMng.GetEsrFileTask(fileListEntry.Filename, fileListEntry.AccountNumber,
                                _sharedData.TransactionIdCounter).ConfigureAwait(false);
                        _sharedData.TransactionIdCounter++;
                        break;
                    }
                    case SessionTypeDTO.StatementsMt940: {
                       fileRes =
                            await
                                _dxiFileMng.GetMt940FileTask(fileListEntry.Filename, fileListEntry.AccountNumber,
                                    _sharedData.TransactionIdCounter).ConfigureAwait(false);
                        _sharedData.TransactionIdCounter++;
                        break;
                    }
                }

                // Only the first file in DxFiles is written. A response with no data or an empty
                // DxFiles list ends the loop with IspError 102 "No data", leaving earlier entries
                // already written.
                if (fileRes != null && fileRes.Data != null && fileRes.Data.DxFiles != null &&
                    fileRes.Data.DxFiles.Count > 0) {
                    // If the write fails, this returns fatal 104 at once, skipping the remaining
                    // entries, the merge and ConfirmReceivedFile.
                    if (!await
                        _fileManager.WriteOrAppendArchiveContentsToFile(file4DownloadedContent.FullFilePath,
                            fileNamePlain, fileRes.Data.DxFiles[0].FileContent,
                            fileRes.Data.DxFiles[0].Filename))
                    {
                        // Result is filled through a nested object initializer, which assigns into
                        // the Result object that ExeResult already created.
                        return new ExeResult
                        {
                            Result =
                            {
                                ResultCode = 104,
                                ResultDescription =
                                    string.Format("Cannot open file {0}", file4DownloadedContent.FullFilePath)
                            },
                            Status = ExeStatus.IspFatalError
                        };
                    }


                    // Whether confirmation is needed is asked for each entry and logged at info
                    // level with this call's GUID.
                    Boolean mustBeConfirmed = _dxiFileMng.DownloadedFileMustBeConfirmed();
                    await _valnerelLogger.InfoTask(_logType,
                        "LogGuid = \"{0}\"  DownloadedFileMustBeConfirmed = \"{1}\"", logGuid,
                        mustBeConfirmed).ConfigureAwait(false);

                    // The server-side status update uses the list entry's FileId in both cases.
                    // For the file name it uses the downloaded content's name for XML and the list
                    // entry's name for MT940.
                    if (mustBeConfirmed)
                    {
                        string filename;
                        switch (batchLogItem.Type)
                        {
                            case SessionTypeDTO.StatementsXml:
                                filename = fileRes.Data.DxFiles[0].Filename;
                                break;
                            default:
                                filename = fileListEntry.Filename;
                                break;
                        }
                        DxiResponse<string> confirmUpdate =
                            await
                                _dxiFileMng.UpdateFileStatus(batchLogItem.Type, filename,
                                    fileListEntry.FileId, _sharedData.TransactionIdCounter).ConfigureAwait(false);
                        _sharedData.TransactionIdCounter++;
                        // A failed status update sets a fatal result and stops the loop. Files
                        // already written stay and still go through the merge and confirmation
                        // below.
                        if (!confirmUpdate.Result.IsOk)
                        {
                                result = new ExeResult
                            {
                                Status = ExeStatus.IspFatalError,
                                Result =
                                    new Contracts.BankProtocols.Result
                                    {
                                        ResultCode = confirmUpdate.Result.ResultCode,
                                        ResultDescription =
                                            "UpdateFileStatus failed!"
                                    }
                            };
                            break;
                        }
                    }
                    fileRes = null;
                }
                else {
                    result = new ExeResult
                    {
                        Status = ExeStatus.IspError,
                        Result =
                            new Contracts.BankProtocols.Result
                            {
                                ResultCode = 102,
                                ResultDescription = "No data"
                            }
                    };
                    break;
                }
            }

            // Merges only when the side file exists and has content. It is moved into place if the
            // target is missing or empty. If the target already has content, AppendLineTask is
            // called with the target path and the side file path instead.
            if (await _fileManager.ExistsTask(fileNamePlain) &&
                !string.IsNullOrEmpty(await _fileManager.GetFileContent(fileNamePlain))) {
                if (await _fileManager.ExistsTask(file4DownloadedContent.FullFilePath)) {
                    if (!string.IsNullOrEmpty(await _fileManager.GetFileContent(file4DownloadedContent.FullFilePath)))
                    {
                        await
                            _fileManager.AppendLineTask(file4DownloadedContent.FullFilePath, fileNamePlain);
                    } else
                    {
                        await _fileManager.MoveFileTask(fileNamePlain, file4DownloadedContent.FullFilePath);
                    }
                }
                else {
                    await _fileManager.MoveFileTask(fileNamePlain, file4DownloadedContent.FullFilePath);
                }
            }

            // Runs on every path that reaches the end of the loop, including the "No data" and
            // UpdateFileStatus failures, so a partly filled target is still passed on.
            Contracts.BankProtocols.Result confirmFileResult =
                await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);

            if (result == null)
            {
                result = new ExeResult
                {
                    Status = ExeStatus.IspContinue,
                    Result = {ResultCode = 0, ResultDescription = "Download successfull!"}
                };
            }

            // The confirmation text is appended after "; ", e.g. "Download successfull!; "
            // followed by the confirmation's description.
            result.Result.ResultDescription += "; " + confirmFileResult.ResultDescription;

            // The exit log level follows the status: fatal for IspFatalError, error for IspError,
            // debug otherwise.
            if (result.Status == ExeStatus.IspFatalError)
            {
                await
                    _valnerelLogger.FatalTask(_logType,
                        "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                        logGuid, result.Result.ResultCode, result.Result.ResultDescription, result.Status);
            }
            else if (result.Status == ExeStatus.IspError)
            {
                await
                    _valnerelLogger.ErrorTask(_logType,
                        "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                        logGuid, result.Result.ResultCode, result.Result.ResultDescription, result.Status);
            }
            else
            {
                await
                    _valnerelLogger.DebugTask(_logType,
                        "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                        logGuid, result.Result.ResultCode, result.Result.ResultDescription, result.Status);
            }

            return result;
        }

        /// <summary>
        /// Performs one login step. The first switch sends the request to the helper for its
        /// request code, and a code with no case leaves a new result with status IspContinue. Any
        /// status other than IspOk marks the batch log Aborted4NotOk and returns. Otherwise the
        /// second switch reads the server result code and sets RetryLogin. It also sets the value
        /// that LoginTask passes to request.Update for the next pass: a challenge response, a
        /// contract index or a new password. Unknown codes end the login as a fatal error.
        /// </summary>
        private async Task<LoginResult> DoLoginTask(LoginRequest request) {
            var logGuid = Guid.NewGuid().ToString();
            var result = new LoginResult();
            result.Status = ExeStatus.IspContinue;
            switch (request.RequestCode)
            {
                    //UC_1-8
                case RequestCode.InitialLogin:
                    result = await LoginByUserIdAndPwdTask(request);
                    break;

                    //UC_08-14
                case RequestCode.HighSecurityByToken:
                    await _valnerelLogger.DebugTask(_logType, "LoginBySecureIdTask");
                    result = await LoginBySecureIdTask(logGuid, request.SecureId);
                    // A successful token login becomes an ambiguous-contract result with one
                    // contract holding the user ID. The second switch therefore takes the contract
                    // branch and, with a single contract, uses index 0 without a dialog.
                    if (result.ResultCode == 0) {
                        modifyResultForTwoStepLogin(request.UserId, result);
                    }
                    break;

                    //UC_14-17
                case RequestCode.SelectContractCollection:
                case RequestCode.SelectContract:
                    await _valnerelLogger.DebugTask(_logType, "LoginBySelectingContractCollectionTask");
                    result = await LoginBySelectingContractCollectionTask(request);
                    break;

                    //UC_18-22
                case RequestCode.NewInitialPassword:
                    await _valnerelLogger.DebugTask(_logType, "ChangeInitialPasswordTask");
                    result = await ChangeInitialPasswordTask(request);
                    break;
            }

            // Covers cancellation, fatal errors and IspRetryLogin alike. The helper's RetryLogin
            // value is returned unchanged.
            if (result.Status != ExeStatus.IspOk) {
                await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4NotOk, _batchLog, _valnerelIntra,  _valnerelLogger).ConfigureAwait(false);

                return result;
            }

            switch (result.ResultCode)
            {
                    //UC_9-10
                case DxiConstants.Success:
                    await _valnerelLogger
                        .DebugTask(_logType, "ResultCode = \"{0}\" Login successful",
                            result.ResultCode).ConfigureAwait(false);
                    result.RetryLogin = false;
                    break;
                    //UC_11_13: Get the challenge response code
                case DxiConstants.ErrorChallenge:
                    await _valnerelLogger
                        .DebugTask(_logType, "ResultCode = \"{0}\" Get challenge response code",
                            result.ResultCode).ConfigureAwait(false);

                    CodeResponse dialogResponse = await _loginMng.GetChallengeResponseCode(
                   logGuid, result.Message, result, _directNetContractDto.Contract, _batchLog,
                    request.BatchLogItem, _directNetContractDto.Contract.Number).ConfigureAwait(false);
                    // An empty code ends the login with IspTerminate and the batch log marked
                    // Aborted4NotOk. A cancelled dialog also gets the session-cancelled message.
                    result.SecureId = dialogResponse.Code;
                    result.RetryLogin = (!string.IsNullOrEmpty(result.SecureId));

                    if (string.IsNullOrEmpty(result.SecureId)) {
                        await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4NotOk, _batchLog, _valnerelIntra, _valnerelLogger).ConfigureAwait(false);

                        result.Status = ExeStatus.IspTerminate;

                        if (dialogResponse.IsCanceled) {
                            result.Message = StringResource.DXI_Error_SessionCancelled;
                        }
                    }
                    break;
                    //UC_15_17: Select the contract collection
                case DxiConstants.ErrorContractNeeded:
                case DxiConstants.ErrorAmbiguousContract:
                    await _valnerelLogger.DebugTask(_logType, "ResultCode = \"{0}\" Select ContractCollection",
                        result.ResultCode).ConfigureAwait(false);
                    // With exactly one contract, no dialog is shown and index 0 is used. A
                    // negative index from the dialog terminates the login with "Contract is not
                    // selected!".
                    result.SelectedContractCollectionIndex =
                        result.Contracts.Count == 1
                            ? 0
                            :
                                await
                                    _loginMng.SelectContractCollectionTask(result.Contracts,
                                        _directNetContractDto.Contract, _batchLog).ConfigureAwait(false);
                    result.RetryLogin = result.SelectedContractCollectionIndex >= 0;
                    if (result.SelectedContractCollectionIndex < 0) {
                        await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4NotOk, _batchLog, _valnerelIntra, _valnerelLogger).ConfigureAwait(false);

                        result.Status = ExeStatus.IspTerminate;
                        result.Message = "Contract is not selected!";
                    }

                    // A single contract needs no selection request, so RetryLogin is cleared. The
                    // login then ends with the status this pass arrived with, e.g. IspOk after a
                    // token login.
                    if ((result.SelectedContractCollectionIndex == 0) && (result.Contracts.Count == 1))
                    {
                        result.RetryLogin = false;
                    }

                    break;
                    //UC_21: Ask for a new password
                case DxiConstants.ErrorNewPasswordRequired:
                    await _valnerelLogger
                        .DebugTask(_logType, "ResultCode = \"{0}\" Get new password",
                            result.ResultCode).ConfigureAwait(false);

                    result.NewPassword = await _loginMng.GetNewPassword(result.Message,
                        _directNetContractDto.Contract, _batchLog).ConfigureAwait(false);

                    // Without a new password the login terminates. With one, the batch log is
                    // marked Aborted4RetryLogin and another pass runs with the password carried in
                    // the result.
                    if (string.IsNullOrEmpty(result.NewPassword)) {
                        await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4NotOk, _batchLog, _valnerelIntra, _valnerelLogger).ConfigureAwait(false);

                        result.RetryLogin = false;
                        result.Status = ExeStatus.IspTerminate;
                    }
                    else {
                        await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4RetryLogin, _batchLog, _valnerelIntra, _valnerelLogger).ConfigureAwait(false);

                        result.Status = ExeStatus.IspContinue;
                        result.RetryLogin = true;
                    }
                    break;
                default:
                    await _valnerelLogger
                        .FatalTask(_logType,
                            "Error in Dxi.DoLoginTask ResultCode = \"{0}\" ResultCode cannot be handled!",
                            result.ResultCode).ConfigureAwait(false);
                    // Every unhandled result code aborts the batch log and stops the retry loop.
                    await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.Aborted4NotOk,
                        _batchLog, _valnerelIntra, _valnerelLogger).ConfigureAwait(false);
                    result.RetryLogin = false;
                    result.Status = ExeStatus.IspFatalError;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Replaces the contract list with a single entry at index 0 whose value is the user ID. It
        /// then sets the ambiguous-contract code, overwriting the server's result code.
        /// </summary>
        private void modifyResultForTwoStepLogin(string userId, LoginResult result) {
            result.Contracts = new List<ContractCollection>();

            var cont = new ContractCollection();

            cont.Index = 0;
            cont.Value = userId;

            result.Contracts.Add(cont);

            result.ResultCode = DxiConstants.ErrorAmbiguousContract;
        }

        /// <summary>
        /// Logs in with user ID and password, asking the user through a dialog when either is
        /// missing, then selects a token. A successful token selection gives IspOk. Every other
        /// outcome after the server call gives IspRetryLogin with the server's code and message. A
        /// failed or cancelled dialog returns code 99 without any server call.
        /// </summary>
        private async Task<LoginResult> LoginByUserIdAndPwdTask(LoginRequest request) {
            var logGuid = Guid.NewGuid().ToString();

            await _valnerelLogger.DebugTask(_logType,
                "Entered Dxi.LoginByUserIdAndPwdTask: LoginRequest.UserId = \"{0}\"",
                request.UserId).ConfigureAwait(false);

            var result = new LoginResult();

            // A user ID of "?" is cleared so that it counts as missing and brings up the
            // credentials dialog.
            if (request.UserId == "?")
            {
                request.UserId = string.Empty;
            }

            if (string.IsNullOrEmpty(request.Password) || string.IsNullOrEmpty(request.UserId)) {
                await _valnerelLogger.DebugTask(_logType,
                        "LogGuid = \"{0}\" Message = \"User credential not present! Create UI dialog.\"",
                        logGuid).ConfigureAwait(false);

                var userCredentials =
                    await
                        _loginMng.GetUserIdAndPasswordTask(request.UserId, request.LoginAttempt, request.Message, 
                            _directNetContractDto.Contract, _batchLog).ConfigureAwait(false);
                
                // A null from the dialog is treated as fatal, while a cancel only terminates. Both
                // set RetryLogin false.
                if (userCredentials == null) {
                    await _valnerelLogger.FatalTask(_logType,
                        "LogGuid = \"{0}\" Fatal error in Dxi.LoginByUserIdAndPwdTask: Message = \"User credentials not available! UI dialog failed!\"",
                        logGuid);
                    result.ResultCode = 99;
                    result.Status = ExeStatus.IspFatalError;
                    result.RetryLogin = false;
                    result.Message = StringResource.DXI_Error_UserCredentialsNotAvailable;
                    await _valnerelLogger.DebugTask(_logType,
                        "LogGuid = \"{0}\" Exit Dxi.LoginByUserIdAndPwdTask: LoginResult.Status = \"{1}\" LoginResult.ResultCode = \"{2}\" LoginResult.RetryLogin = \"{3}\"",
                        logGuid, result.Status, result.ResultCode, result.RetryLogin);
                    return result;
                }
                if (userCredentials.IsCanceled) {
                    await _valnerelLogger.InfoTask(_logType,
                        "LogGuid = \"{0}\" Message = \"Session cancelled by the user!\"",
                        logGuid);
                    result.ResultCode = 99;
                    result.Status = ExeStatus.IspTerminate;
                    result.RetryLogin = false;
                    result.Message = StringResource.DXI_Error_SessionCancelled;
                    await _valnerelLogger.DebugTask(_logType,
                        "LogGuid = \"{0}\" Exit Dxi.LoginByUserIdAndPwdTask: LoginResult.Status = \"{1}\" LoginResult.ResultCode = \"{2}\" LoginResult.RetryLogin = \"{3}\"",
                        logGuid, result.Status, result.ResultCode, result.RetryLogin);
                    return result;
                }

                await _valnerelLogger.DebugTask(_logType,
                    "LogGuid = \"{0}\" Message = \"User credentials received!\"",
                    logGuid);

                // The entered credentials are written back into the request object, which then
                // carries them.
                request.Password = userCredentials.Password;
                request.UserId = userCredentials.UserId;
            }


            DxiResponse<List<Token>> loginByUserIdAndPwd = await
                _loginMng.LoginByUserIdAndPasswordTask(logGuid, request.UserId, request.Password,
                    _sharedData.TransactionIdCounter).ConfigureAwait(false);

            // The login call uses an ID whether it succeeds or fails. The token selection below
            // uses one more, and only on success.
            _sharedData.TransactionIdCounter++;

            DxiResponse<Token> selectTokenResponse;

            if (loginByUserIdAndPwd.Result.IsOk) {
                await _valnerelLogger.DebugTask(_logType,
                    "Login by userId and password successful!Select token...")
                    .ConfigureAwait(false);

                selectTokenResponse = await _loginMng.SelectTokenTask(loginByUserIdAndPwd.Data,
                    _sharedData.TransactionIdCounter).ConfigureAwait(false);

                _sharedData.TransactionIdCounter++;
            }
            else {
                await _valnerelLogger.DebugTask(_logType,
                    "Login by userId and password failed!")
                    .ConfigureAwait(false);
                // On failure no token is selected. The login call's Result is reused, with the
                // login-failed text placed before the server's description.
                selectTokenResponse = new DxiResponse<Token>
                {
                    Result = loginByUserIdAndPwd.Result
                };

                selectTokenResponse.Result.ResultDescription = StringResource.DXI_Error_LoginFailed_UserIDOrPassword + loginByUserIdAndPwd.Result.ResultDescription;
                selectTokenResponse.Data = null;
            }

            result.Status = selectTokenResponse.Result.IsOk ? ExeStatus.IspOk : ExeStatus.IspRetryLogin;
            result.ResultCode = selectTokenResponse.Result.ResultCode;
            result.Message = selectTokenResponse.Result.ResultDescription;
            result.Token = selectTokenResponse.Data;

            // The challenge is copied only when the token carries a non-empty one.
            if (selectTokenResponse.Data != null && 
                !string.IsNullOrEmpty(selectTokenResponse.Data.TokenChallenge))
            {
                result.Challenge = selectTokenResponse.Data.TokenChallenge;
            }

            await _valnerelLogger.DebugTask(_logType,
                "Exit Dxi.LoginByUserIdAndPwdTask: Status = \"{0}\" ResultCode = \"{1}\" Message =  \"{2}\"", result.Status,
                result.ResultCode, result.Message).ConfigureAwait(false);

            return result;
        }


        /// <summary>
        /// Sends the secure ID as the challenge answer. Failure is reported as fatal with code 99
        /// and the server message. Success passes on the server's code, message and contract list.
        /// </summary>
        private async Task<LoginResult> LoginBySecureIdTask(string logGuid, string secret) {
            var result = new LoginResult();

            DxiResponse<List<ContractCollection>> loginChallenge =
                await LoginChallengeTask(logGuid, secret).ConfigureAwait(false);

            result.Status = loginChallenge.Result.IsOk ? ExeStatus.IspOk : ExeStatus.IspFatalError;

            if (!loginChallenge.Result.IsOk) {
                result.Message = loginChallenge.Result.ResultDescription;
                result.ResultCode = 99;
            }
            else {
                result.Message = loginChallenge.Result.ResultDescription;
                result.ResultCode = loginChallenge.Result.ResultCode;
            }

            // Contracts are taken from the response on failure as well.
            result.Contracts = loginChallenge.Data;
            return result;
        }

        /// <summary>
        /// Wraps the login manager call so that it uses one transaction ID.
        /// </summary>
        private async Task<DxiResponse<List<ContractCollection>>> LoginChallengeTask(string logGuid, string secret)
        {
            DxiResponse<List<ContractCollection>> response =
                await _loginMng.LoginChallengeTask(logGuid, secret, _sharedData.TransactionIdCounter).ConfigureAwait(false);

            _sharedData.TransactionIdCounter++;

            return response;
        }

        /// <summary>
        /// Sends the chosen contract index to the server and uses one transaction ID.
        /// </summary>
        private async Task<TransactionResult> SetContractSelectionTask(int selectedContractIndex) {
            await _valnerelLogger
                .DebugTask(_logType,
                    "Entered Dxi.SetContractSelectionTask: SelectedContractIndex = \"{0}\"",
                    selectedContractIndex).ConfigureAwait(false);

            TransactionResult dxiRes =
                await _loginMng.SetContractSelectionTask(selectedContractIndex, _sharedData.TransactionIdCounter).ConfigureAwait(false);

            _sharedData.TransactionIdCounter++;

            await _valnerelLogger.DebugTask(_logType, "Exit Dxi.SetContractSelectionTask").ConfigureAwait(false);

            return dxiRes;
        }

        /// <summary>
        /// Clamps the requested index into the contract list. An index at or past the end becomes
        /// 0: with three contracts, 5 gives 0 while 2 stays 2. A negative index is passed on
        /// unchanged. request.Contracts must not be null. The result keeps status IspContinue and
        /// carries the server's code and message.
        /// </summary>
        private async Task<LoginResult> LoginBySelectingContractCollectionTask(LoginRequest request) {
            var result = new LoginResult();
            result.Status = ExeStatus.IspContinue;
            var selectedContractIndex = request.Contracts.Count <= request.SelectedContractCollectionIndex
                ? 0
                : request.SelectedContractCollectionIndex;

            TransactionResult dxiRes =
                await SetContractSelectionTask(selectedContractIndex).ConfigureAwait(false);

            result.ResultCode = dxiRes.ResultCode;
            result.Message = dxiRes.ResultDescription;

            return result;
        }

        /// <summary>
        /// Sends the new password, uses one transaction ID, and returns the server's code, message
        /// and contract list with status IspContinue. On success, or on a contract-needed or
        /// ambiguous-contract code, the new password replaces the stored contract password and the
        /// contract is saved. This happens only when the contract already holds a non-empty stored
        /// password.
        /// </summary>
        private async Task<LoginResult> ChangeInitialPasswordTask(LoginRequest request) {

            var logGuid = Guid.NewGuid().ToString();

            await _valnerelLogger
                .DebugTask(_logType,
                    "LogGuid = \"{0}\" Entered ChangeInitialPasswordTask: TransactionIdCounter = \"{1}\" Message = \"Call ChangeInitialPasswordTask\""
                    ,
                    logGuid, _sharedData.TransactionIdCounter).ConfigureAwait(false);

            DxiResponse<List<ContractCollection>> dxiRes =
                await _loginMng.ChangeInitialPasswordTask(request.NewPassword, _sharedData.TransactionIdCounter).ConfigureAwait(false);

            await _valnerelLogger
                .DebugTask(_logType, "LogGuid = \"{0}\" TransactionResult: {1}",
                    logGuid, dxiRes.Result).ConfigureAwait(false);

            _sharedData.TransactionIdCounter++;

            var result = new LoginResult();
            result.Status = ExeStatus.IspContinue;
            result.ResultCode = dxiRes.Result.ResultCode;
            result.Message = dxiRes.Result.ResultDescription;
            result.Contracts = dxiRes.Data;

            if (result.ResultCode == DxiConstants.Success ||
                result.ResultCode == DxiConstants.ErrorContractNeeded ||
                result.ResultCode == DxiConstants.ErrorAmbiguousContract)
            {
                if (!string.IsNullOrEmpty(_directNetContractDto.Password)) {
                    _directNetContractDto.Password = request.NewPassword;
                    await _valnerelLogger
                        .DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid).ConfigureAwait(false);
                    await _valnerelIntra.SaveContract(_directNetContractDto).ConfigureAwait(false);
                }
            }
            await _valnerelLogger
                .DebugTask(_logType, "LogGuid = \"{0}\" Exit ChangeInitialPasswordTask", logGuid).ConfigureAwait(false);

            return result;
        }

        #endregion


        /// <summary>
        /// Builds a fixed-width ID by padding the seed with zeros up to 34 minus the counter's
        /// digit count, then appending the counter. For example, seed "AB" with counter 12 gives
        /// "AB", 30 zeros and "12", 34 characters in all. A seed longer than that width is kept
        /// whole, since PadRight never shortens, and the ID is then longer than 34 characters.
        /// </summary>
        private string GetTransactionId(string transactionIdSeed, int transactionIdCounter)
        {
            var counterlen = 34 - transactionIdCounter.ToString().Length;
            return transactionIdSeed.PadRight(counterlen, '0') + transactionIdCounter;
        }

        /// <summary>
        /// Copies the proxy host and proxy credentials from the WinHttpProxy section of the same
        /// config file, plus the vendor and language values, into the parameters handed to
        /// EDocsHandler.
        /// </summary>
        private DxiParams GetDxiParams(string languageCode, string vendorApplication, string vendorVersion)
        {
            return new DxiParams
            {
                HttpProxy = _specificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "Proxy", String.Empty, ".\\isclnt.config.txt"),
                HttpProxyUser = _specificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsU", String.Empty, ".\\isclnt.config.txt"),
                HttpProxyPassword = _specificPlatform.ConfigManager.GetProfileValue("WinHttpProxy", "WinHttpSetCredentialsP", String.Empty, ".\\isclnt.config.txt"),
                VendorApplication = vendorApplication,
                VendorVersion = vendorVersion,
                LanguageCode = languageCode
            };
        }
    }
}
