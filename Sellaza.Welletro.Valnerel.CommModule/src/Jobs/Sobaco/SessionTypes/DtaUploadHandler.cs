/*
 * Uploads a DTA file to the Sobaco server and stores the server's reply as a response file on the
 * batch item. ExecuteTask fetches the file through the file manager. UploadDtaTask posts it as a
 * hand-built multipart body and checks the reply in stages. The reply text is attached to the
 * batch item even when the upload reports an error, as long as there is reply text.
 * SharedData.LastCall is updated after the post returns.
 */
using System.IO;
using System.Net.Http;
using System.Text;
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
    public class DtaUploadHandler : SobacoBaseService, ISessionHandler
    {
        /// <summary>
        /// Used both to build the multipart body and in the Content-Type header of the post, so the
        /// two always match.
        /// </summary>
        private const string _BOUNDARY = "xxx_mp_boundary_xxx";
        private FileManager _fileManager;
      
        public DtaUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FileManager fileManager, SobacoParams sobacoParams, SessionSharedData sharedData)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, sobacoParams, sharedData)
        {
            _fileManager = fileManager;
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var finalRes = new ExeResult();
         
            // A null result means no DTA file could be obtained for this batch item, which ends
            // the task as a fatal error with ResultCode 1.
            var fileInfo = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            if (fileInfo == null)
            {
                finalRes.Status = ExeStatus.IspFatalError;
                finalRes.Result.ResultCode = 1;
                finalRes.Result.ResultDescription = "Cannot find DTA file";
                return finalRes;
            }

            var uploadResult = await UploadDtaTask(logGuid, fileInfo, contractDetail.Number);
            finalRes.Result.ResultCode = uploadResult.Result.ResultCode;
            finalRes.Result.ResultDescription = uploadResult.Result.ResultDescription;

            // A failed upload with no reply data has nothing to store, so it stops here. A failed
            // upload that still has reply data goes on, so that reply is kept as a response file.
            if (uploadResult.Result.ResultCode != 0 && string.IsNullOrEmpty(uploadResult.Data))
            {
                finalRes.Status = ExeStatus.IspFatalError;
                return finalRes;
            }
            
            // The response name is built from the "SBC." prefix, the original DTA name and the
            // "txt" extension.
            var respFileName = await _fileManager.GenerateResponseFileNameTask("SBC.", fileInfo.ValnerelFileInfo.OriginalName, "txt");
            // A failure to attach only logs an error and appends a note to the description. The
            // status below still follows the upload's own result code.
            if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, respFileName, uploadResult.Data, "AUTO.PTK.SBO", FilePurposeDTO.Response))
            {
                await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
                finalRes.Result.ResultDescription = finalRes.Result.ResultDescription + "; Response file is NOT added to BatchLogItemDTO";
            }

            finalRes.Status = uploadResult.Result.ResultCode == 0 ? ExeStatus.IspContinue : ExeStatus.IspFatalError;

            return finalRes;
        }

        /// <summary>
        /// Checks the reply in three steps and returns at the first non-zero code: the transport
        /// result of PostTask, then GetGeneralResult on the body, then GetServerAnswer against the
        /// contract number. Data keeps the raw reply text throughout, which ExecuteTask stores.
        /// </summary>
        private async Task<CommResponse> UploadDtaTask(string logGuid, FileInfoExt fileInfoExt, string contract)
        {    
            var multipart = await GetMultipartMessageTask(fileInfoExt);
            
            var url = string.Format("https://{0}/controlCC/transferDta", SobacoParams.Url);
            var contentType = "multipart/form-data; boundary=" + _BOUNDARY;

            var uploadResult = await PostTask(logGuid, url, multipart, contentType);
            // Set as soon as the post returns, whether or not it succeeded.
            SharedData.LastCall = System.DateTime.Now; 
            if (uploadResult.Result.ResultCode != 0)
            {
                return uploadResult;
            }

            uploadResult.Result = GetGeneralResult(uploadResult.Data);
            if (uploadResult.Result.ResultCode != 0)
            {
                return uploadResult;
            }

            var res = GetServerAnswer(uploadResult.Data, contract);
            uploadResult.Result = res.Result;

            return uploadResult;
        }

        private async Task<string> GetMultipartMessageTask(FileInfoExt fileInfoExt)
        {
            // Keeps only the last path segment, accepting either slash, and at most its last 30
            // characters. For example, a 35-character name loses its first 5 characters and keeps
            // its extension.
            var fileName = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            var pos = fileName.LastIndexOf('/');
            var mainFn = fileName.Substring(pos + 1);
            if (mainFn.Length > 30)
            {
                mainFn = mainFn.Substring(mainFn.Length - 30, 30);
            }

            // The form carries "alias" with the shortened name and "func" with "sendFile". The
            // file part is added below as "dtaFile".
            var multipartContent = new MultipartFormDataContent(_BOUNDARY)
            {
                {new StringContent(mainFn), "alias"},
                {new StringContent("sendFile"), "func"}
            };
            
            var streamContent = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            // The default content type is replaced so that the file part is declared as
            // text/plain.
            streamContent.Headers.Remove("Content-Type");
            streamContent.Headers.Add("Content-Type", "text/plain");

            multipartContent.Add(streamContent, "dtaFile", mainFn);

            // The body is read as ISO-8859-1, the request encoding in PostTask, so the file bytes
            // go out unchanged.
            return Encoding.GetEncoding("ISO-8859-1").GetString(await multipartContent.ReadAsByteArrayAsync());
        }

        /// <summary>
        /// Returns false, so this handler does not request that the session be set inactive.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }
    }
}
