/*
 * Downloads ESR files for every account in the account list and saves their combined text as one
 * file. For each account it asks the server for a file list, then downloads each listed file and
 * acknowledges it, appending the text to a single string. SaveDownloadedContent from the base
 * class then writes the file, or deletes the record and reports no data. Every reply passes
 * transport, general and server-answer checks before it is used, and each post updates
 * SharedData.LastCall.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.SessionTypes
{
    public class EsrDownloadHandler : DownloadHandlerBase, ISessionHandler
    {
        public EsrDownloadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FileManager fileManager, SobacoParams sobacoParams, SessionSharedData sharedData, AccountListResult accountListResponse)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, sobacoParams, accountListResponse, fileManager, sharedData)
        {
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // A failed account-list request earlier in the session ends this task at once,
            // returning that result with IspFatalError.
            if (AccountListResponse.Result.Result.ResultCode != 0)
            {
                return new ExeResult { Result = AccountListResponse.Result.Result, Status = ExeStatus.IspFatalError }; 
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Start download Esr", logGuid);

            var fileData = string.Empty;
            var finalRes = new ExeResult();
            // fileData accumulates across all accounts, so the saved file holds every downloaded
            // ESR text in account order.
            foreach (var account in AccountListResponse.Accounts)
            {
                var esrFileListRes = await GetEsrFileList(logGuid, account, contractDetail.Number);

                // Each account's list result overwrites finalRes.Result, so the early returns
                // below report the latest list result.
                finalRes.Result = esrFileListRes.Result;
                if (esrFileListRes.Result.ResultCode != 0)
                {
                    finalRes.Status = ExeStatus.IspFatalError;
                    return finalRes;
                }

                // An empty list for any account ends the whole run with IspNoMoreData. Content
                // already gathered from earlier accounts is then saved first.
                if (esrFileListRes.EsrFileList == null || esrFileListRes.EsrFileList.Count == 0)
                {
                    if (fileData.Length > 0)
                    {
                        return await SaveDownloadedContent(logGuid, fileData);
                    }
                    finalRes.Status = ExeStatus.IspNoMoreData;
                    return finalRes;
                }
                
                foreach (var file in esrFileListRes.EsrFileList)
                {
                    // A failed download or acknowledgement stops the loop over this account's
                    // files. Text gathered so far is kept, the next account is still processed,
                    // and the failure's result is not copied into finalRes.
                    var esrFileRes = await DownloadBesrFileTask(logGuid, contractDetail.Number, account, file);
                    if (esrFileRes.Result.ResultCode != 0)
                    {
                        break;
                    }
                         
                    fileData = fileData + esrFileRes.FileContent;
                }
            }

            // Reached only when every account returned a non-empty list. If fileData is still
            // empty here, SaveDownloadedContent takes its no-data path.
            return await SaveDownloadedContent(logGuid, fileData);
        }

        private async Task<EsrFileListResponse> GetEsrFileList(string logGuid, string account, string contract)
        {
            // The account number is placed into the form body as it is.
            var reqBody = string.Format("accountBesrByUser={0}&func=downloadBesrList", account);
            var url = string.Format("https://{0}/controlCC/downloadBesr", SobacoParams.Url);

            var commRes = await PostTask(logGuid, url, reqBody);
            SharedData.LastCall = System.DateTime.Now;

            var res = new EsrFileListResponse();

            res.Result = commRes.Result;
            if (res.Result.ResultCode != 0)
            {
                return res;
            }

            res.Result = GetGeneralResult(commRes.Data);
            if (res.Result.ResultCode != 0)
            {
                return res;
            }

            var srvAnswer = GetServerAnswer(commRes.Data, contract);
            res.Result = srvAnswer.Result;
            if (res.Result.ResultCode != 0)
            {
                return res;
            }

            // Takes the text between the BEGIN_FILE_LIST and END_FILE_LIST markers and collects
            // each FILE_NAME="…" match. The lazy pattern stops at the first closing quote after
            // the opening one.
            var tagsValue = GetAnswerTagsValue(commRes.Data, "BEGIN_FILE_LIST", "END_FILE_LIST");
            res.EsrFileList = new List<string>();
            var regExp = new Regex(@"FILE_NAME=""[\S\s]*?\""", RegexOptions.Multiline | RegexOptions.CultureInvariant);
            foreach (Match m in regExp.Matches(tagsValue))
            {
                if (m.Success)
                {
                    // The stored entry is the whole match, including FILE_NAME= and the quotes. It
                    // is passed on unchanged as besrFileName in the later requests.
                    res.EsrFileList.Add(m.Value);
                }
            }
            return res; 
        }

        /// <summary>
        /// Makes two posts per file: the first fetches the content, and the second acknowledges the
        /// transfer with acknowledgeESR=OK. FileContent is set before the acknowledgement, but a
        /// failed acknowledgement still returns a non-zero result, and the caller then skips that
        /// content.
        /// </summary>
        private async Task<DownloadBesrFileResponse> DownloadBesrFileTask(string logGuid, string contract, string account, string fileName)
        {
            var response = new DownloadBesrFileResponse();

            var reqBody = string.Format("accountBesrByUser={0}&besrFileName={1}&func=downloadBesrFile", account, fileName);
            var url = string.Format("https://{0}/controlCC/downloadBesr", SobacoParams.Url);

            var commRes = await PostTask(logGuid, url, reqBody);
            SharedData.LastCall = System.DateTime.Now;
            
            response.Result = commRes.Result;
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            var getFileResp = GetServerAnswer(commRes.Data, contract); 
            response.Result = getFileResp.Result;
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            response.FileContent = getFileResp.File;
                        
            reqBody = string.Format("func=confirmESRTransfer&accountBesrByUser={0}&acknowledgeESR=OK&besrFileName={1}", account, fileName);
            url = string.Format("https://{0}/controlCC/downloadBesr", SobacoParams.Url);

            commRes = await PostTask(logGuid, url, reqBody);
            SharedData.LastCall = System.DateTime.Now;

            response.Result = commRes.Result;
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            // The acknowledgement's answer only supplies the final result; its file field is not
            // used.
            getFileResp = GetServerAnswer(commRes.Data, contract);
            response.Result = getFileResp.Result;
            
            return response;
        }

        /// <summary>
        /// Returns false, so this handler does not request that the session be set inactive.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }
    }
}
