/*
 * Writes one downloaded body to the file named in the account-list result and tells the session
 * how to continue. Subclasses get the account list and the file manager through the constructor
 * and call SaveDownloadedContent once at the end of their run. Empty content deletes the prepared
 * file record and reports that no data is left. A failed write terminates the session. Otherwise
 * the file is confirmed as received.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.SessionTypes
{
    public abstract class DownloadHandlerBase : SobacoBaseService
    {
        /// <summary>
        /// Shared with subclasses. Its accounts drive their download loops, and its file Id and
        /// full path are where SaveDownloadedContent writes.
        /// </summary>
        protected AccountListResult AccountListResponse;
        protected FileManager FileManager;

        protected DownloadHandlerBase(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, SobacoParams sobacoParams, AccountListResult accountListResponse, FileManager fileManager, SessionSharedData sharedData)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, sobacoParams, sharedData)
        {
            AccountListResponse = accountListResponse;
            FileManager = fileManager;
        }

        /// <summary>
        /// Starts from ResultCode 0 and IspContinue, so a successful write and confirmation returns
        /// those values unchanged.
        /// </summary>
        protected async Task<ExeResult> SaveDownloadedContent(string logGuid, string content)
        {
            var finalRes = new ExeResult();
            finalRes.Result.ResultCode = 0;
            finalRes.Status = ExeStatus.IspContinue;

            // Null or empty content means nothing was downloaded. The file record prepared for
            // this run is removed through the intra service, then IspNoMoreData is returned.
            if (string.IsNullOrEmpty(content))
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Call ValnerelIntraService.DeleteFile: FileInfoDTO.Id = \"{1}\"", logGuid, AccountListResponse.AccountListFile.Id);
                await ValnerelIntra.DeleteFile(AccountListResponse.AccountListFile.Id);

                finalRes.Status = ExeStatus.IspNoMoreData;
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"No data\"", logGuid);
                return finalRes;
            }

            // A write failure sets ResultCode -1 and IspTerminate, and the same text goes into the
            // result description and the fatal log.
            if (!await FileManager.Write2File(AccountListResponse.AccountListFileFullPath, content))
            {
                finalRes.Result.ResultCode = -1;
                finalRes.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, AccountListResponse.AccountListFileFullPath);
                finalRes.Status = ExeStatus.IspTerminate;
                await ValnerelLogger.FatalTask(LogType, string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, AccountListResponse.AccountListFileFullPath));
                return finalRes;
            }
            
            var fInfo = new CommModuleFileInfo { FileId = AccountListResponse.AccountListFile.Id, FullFilePath = AccountListResponse.AccountListFileFullPath };
            // The confirmation only adds its description to the result. Its result code is not
            // copied, so the status stays IspContinue even when the confirmation reports
            // something.
            var confRes = await FileManager.ConfirmReceivedFile(logGuid, fInfo);
            if (!string.IsNullOrEmpty(confRes.ResultDescription))
            {
                finalRes.Result.ResultDescription = confRes.ResultDescription;
            }
            return finalRes;
        }
    }
}
