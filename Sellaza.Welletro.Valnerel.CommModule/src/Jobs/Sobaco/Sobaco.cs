/*
 * Drives one Sobaco bank session: login and logout go through LoginManager, IsLoginRequiredTask
 * applies a 3 minute 30 second idle window to LastCall, and ExecuteTask hands each batch log item
 * to a handler chosen by its session type. One SessionSharedData object is built in the
 * constructor and passed to LoginManager and to each handler, so they share one session state. For
 * MT940 and ESR downloads, an account list file is registered, attached to the item, found again
 * among the attached files and read line by line before the handler is built. Logout restores
 * LastCall's initial past value, so a login is reported as required again.
 */
using Sellaza.Welletro.Common.DataContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.Login;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.SessionTypes;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco
{
    public class Sobaco : BaseService
    {
        /// <summary>
        /// Passed to LoginManager and to each handler built in GetSessionHandler, so all of them
        /// work on this one object, including LastCall.
        /// </summary>
        private readonly SessionSharedData _sharedData;
        private readonly SobacoParams _sobacoParams;
        private readonly ContractDetailDTO _contract;

        protected FileManager _fileManager;
        private LoginManager _loginManager;

        public Sobaco(IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, IValnerelIntraService valnerelIntra, SobacoParams sobacoParams, ContractDetailDTO contract)
            : base(valnerelIntra, specificPlatform, valnerelLogger, logType)
        {
            // LastCall starts at a fixed time far in the past, so IsLoginRequiredTask returns true
            // until something stores a later time.
            _sharedData = new SessionSharedData() { LastCall = new DateTime(2000, 1, 1) };
            _contract = contract;

            _sobacoParams = sobacoParams;

            var dialogManager = new DialogManager(valnerelIntra, valnerelLogger);
            // Kept in a field because the DTA, MT940 and ESR handlers and the account list reader
            // all use this same instance.
            _fileManager = new FileManager(SpecificPlatform, valnerelIntra, valnerelLogger, logType);
            // The dialog manager is only handed to LoginManager; nothing else in this class uses
            // it.
            _loginManager = new LoginManager(specificPlatform, valnerelLogger, logType, dialogManager, valnerelIntra, sobacoParams);
        }

        /// <summary>
        /// Passing the shared object lets LoginManager work on the same session state that the
        /// handlers receive.
        /// </summary>
        public async Task<ExeResult> LoginTask(SobacoContractDTO contract, BatchLogDTO batchLog)
        {
            return await _loginManager.LoginTask(contract, batchLog, _sharedData);
        }

        public async Task LogOutTask()
        {
            // A fresh GUID per call tags the entry and exit log lines so the two can be matched in
            // the log.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered Sobaco.LogOutTask", logGuid);

            await _loginManager.LogoutTask(_sharedData);

            // Restoring the initial past value after logout makes the next IsLoginRequiredTask
            // call return true.
            _sharedData.LastCall = new DateTime(2000, 1, 1);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.LogOutTask", logGuid);
        }

        public async Task<bool> IsLoginRequiredTask()
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Entered Sobaco.IsLoginRequiredTask", logGuid);

            // Login is required once LastCall is older than 3 minutes 30 seconds of local
            // time, and not while it is within that window. Example: LastCall 10:00:00, now 10:02:00 gives false;
            // now 10:04:00 gives true.
            bool isRequired = DateTime.Now - new TimeSpan(0, 3, 30) > _sharedData.LastCall;
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.IsLoginRequiredTask:  IsLoginRequired = \"{1}\"", logGuid, isRequired);
            return isRequired;
        }

        /// <summary>
        /// Runs one batch log item with the contract given to the constructor, not one passed per
        /// call. An item type without a handler is not thrown as an error but returned as
        /// IspFatalError with result code 9.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, BatchLogItemDTO batchLogItem)
        {
            ISessionHandler sessionHandler = await GetSessionHandler(batchLogItem);

            if (sessionHandler != null)
            {
                return await sessionHandler.ExecuteTask(logGuid, _contract, batchLogItem);
            }

            // Reached when GetSessionHandler returned null, that is for any SessionTypeDTO value
            // other than DtaUpload, Mt940Download, EsrDownload and Init.
            await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not supported SessionTypeDTO!\"", logGuid);

            return new ExeResult
            {
                Status = ExeStatus.IspFatalError,
                Result = new Result
                {
                    ResultCode = 9,
                    ResultDescription = string.Format("LogGuid = \"{0}\" Not supported SessionTypeDTO!", logGuid)
                }
            };
        }

        /// <summary>
        /// Builds a new handler on every call; only the two download types need the account list,
        /// so it is read just for them. The account list result is passed to the handler whatever
        /// its status, since nothing here checks it.
        /// </summary>
        private async Task<ISessionHandler> GetSessionHandler(BatchLogItemDTO batchLogItem)
        {
            ISessionHandler sessionHandler = null;

            switch (batchLogItem.Type)
            {
                case SessionTypeDTO.DtaUpload:
                    sessionHandler = new DtaUploadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _fileManager, _sobacoParams, _sharedData);
                    break;
                case SessionTypeDTO.Mt940Download:
                    {
                        AccountListResult accRes = await GetAccountList(batchLogItem);
                        sessionHandler = new Mt940DownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _fileManager, _sobacoParams, _sharedData, accRes);
                        break;
                    }
                case SessionTypeDTO.EsrDownload:
                    {
                        AccountListResult accRes = await GetAccountList(batchLogItem);
                        sessionHandler = new EsrDownloadHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType, _fileManager, _sobacoParams, _sharedData, accRes);
                        break;
                    }
                case SessionTypeDTO.Init:
                    sessionHandler = new InitHandler(ValnerelIntra, SpecificPlatform, ValnerelLogger, LogType);
                    break;
            }
            return sessionHandler;
        }

        private async Task<AccountListResult> GetAccountList(BatchLogItemDTO batchLogItem)
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered Sobaco.GetAccountList: BatchLogItemDTO.Id = \"{1}\"", logGuid, batchLogItem.Id);

            // Registers the file entry under the fixed name, folder and format tag SBO.ACC.LIST
            // for this contract and item, then attaches it to the item with the same tag so the
            // lookup below can find it by format.
            Guid accountListFileGuid = await ValnerelIntra.RegisterFile(_contract.Id, batchLogItem.Id, "receive.dat.txt", "c:\\temp", string.Empty, string.Empty, "SBO.ACC.LIST", FilePurposeDTO.Input, false);
            await ValnerelIntra.AttachFile(batchLogItem.Id, accountListFileGuid, "SBO.ACC.LIST");

            // The status fields are written straight into accRes.Result and accRes.Result.Result,
            // so this relies on AccountListResult creating those objects itself.
            var accRes = new AccountListResult();

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetAttachedFiles: BatchLogItemDTO.Id = \"{1}\"", logGuid, batchLogItem.Id);
            ListResult<FileInfoDTO> fileList = await ValnerelIntra.GetAttachedFiles(batchLogItem.Id);
            // A null result or a null List means the attached files could not be read; that
            // returns IspFatalError with code -1.
            if (fileList == null || fileList.List == null)
            {
                accRes.Result.Status = ExeStatus.IspFatalError;
                accRes.Result.Result.ResultCode = -1;
                accRes.Result.Result.ResultDescription = "Not possible to obtain attached files!";
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not possible to obtain attached files!\"", logGuid);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.GetAccountList: Status = \"{1}\"", logGuid, accRes.Result.Status);
                return accRes;
            }

            // Takes the first attached file whose Format equals SBO.ACC.LIST exactly, with
            // case-sensitive comparison; other attached files are ignored.
            accRes.AccountListFile = fileList.List.FirstOrDefault(f => f.Format == "SBO.ACC.LIST");

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Sobaco Account List File: ValnerelFilename = \"{1}\"", logGuid, accRes.AccountListFile?.ValnerelFilename ?? string.Empty, accRes.AccountListFile?.OriginalPath ?? string.Empty);
            if (accRes.AccountListFile == null)
            {
                accRes.Result.Status = ExeStatus.IspFatalError;
                accRes.Result.Result.ResultCode = -1;
                accRes.Result.Result.ResultDescription = "Not possible to obtain account list file!";
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not possible to obtain account list file!\"", logGuid);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.GetAccountList: Status = \"{1}\"", logGuid, accRes.Result.Status);
                return accRes;
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFilePath: FileId = \"{1}\"", logGuid, accRes.AccountListFile.Id.ToString());
            // The stored file id is turned into the full path that GetAccountList(string, string)
            // then reads.
            accRes.AccountListFileFullPath = await ValnerelIntra.GetFilePath(accRes.AccountListFile.Id);
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" ValnerelIntraService.GetFilePath returned: FilePath = \"{1}\"", logGuid, accRes.AccountListFileFullPath);

            // A null list here means reading or splitting the file threw; the overload has already
            // logged the exception.
            accRes.Accounts = await GetAccountList(logGuid, accRes.AccountListFileFullPath);
            if (accRes.Accounts == null)
            {
                accRes.Result.Status = ExeStatus.IspFatalError;
                accRes.Result.Result.ResultCode = -1;
                accRes.Result.Result.ResultDescription = "Not possible to obtain account list!";
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"Not possible to obtain account list!\"", logGuid);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.GetAccountList: Status = \"{1}\"", logGuid, accRes.Result.Status);
                return accRes;
            }

            // An empty file, or one holding only line breaks, gives zero accounts; this ends with
            // IspTerminate rather than IspFatalError.
            if (accRes.Accounts.Count == 0)
            {
                accRes.Result.Status = ExeStatus.IspTerminate;
                accRes.Result.Result.ResultCode = -1;
                accRes.Result.Result.ResultDescription = "No accounts provided!";
                await ValnerelLogger.FatalTask(LogType, "LogGuid = \"{0}\" Message = \"No accounts provided!\"", logGuid);
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.GetAccountList: Status = \"{1}\"", logGuid, accRes.Result.Status);
                return accRes;
            }

            // Only this path reports IspContinue with result code 0 and an empty description.
            accRes.Result.Status = ExeStatus.IspContinue;
            accRes.Result.Result.ResultCode = 0;
            accRes.Result.Result.ResultDescription = string.Empty;
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit Sobaco.GetAccountList: Status = \"{1}\"", logGuid, accRes.Result.Status);
            return accRes;
        }

        /// <summary>
        /// Reads the file through FileManager and splits it on CRLF, dropping empty entries, so
        /// "A\r\nB\r\n\r\n" gives ["A", "B"], while a file using bare LF stays one entry. Any
        /// exception, including a null content reaching Split, is logged and turned into a null
        /// return rather than rethrown.
        /// </summary>
        private async Task<List<string>> GetAccountList(string logGuid, string fullPath)
        {
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFileContent", logGuid);

                string fileContent = await _fileManager.GetFileContent(fullPath);

                return fileContent.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            catch (Exception ex)
            {
                // The exception is only captured here and logged after the catch block, where the
                // logging call is awaited.
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in Mt940DownloadHandler.GetAccountList: ", logGuid);
            }
            return null;
        }
    }
}
