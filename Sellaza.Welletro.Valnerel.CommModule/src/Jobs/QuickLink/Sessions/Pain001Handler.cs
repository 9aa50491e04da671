/*
 * Uploads a pain.001 payment file to QuickLink. The base ExecuteTask first loads the file for the
 * batch log item. This class then compresses it and Base64-encodes it into a JSON body, posts it
 * with the session's auth cookies, and turns the response into a result. A 200 response containing
 * "upload_id" goes to the async path. Any other 200 body is stored on the batch log item as the
 * bank result. Other status codes become network errors.
 */
using System.Net;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
   
    public class Pain001Handler : UploadHandler
    {
        // Constants
        protected const string UPLOAD_PAIN_SYNC_URL = "/secure/api/offline-iso/v1/pain001";
        protected const string UPLOAD_PAIN_ASYNC_URL = "/secure/api/offline-iso/v1/pain001";
        
        public Pain001Handler(IValnerelIntraService valnerelIntraService
                        , IHelperManager specificPlatform
                        , IValnerelLogManager valnerelLogger
                        , LogType logType
                        , BatchLogDTO batchLogDto
                        , QuickLinkParams sellazaParams
                        , CookieCollection authCookies)
                        : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, authCookies)
        {
            // _fileExtension decides which file the base ExecuteTask loads, so it must be set
            // here, before ExecuteTask runs.
            DocumentType = "pain001";
            _fileExtension = Contracts.BankProtocols.FileExtension.P001;
        }

        public override async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The base call loads _fileInfoExt. When no file was loaded, its result is returned as is.
            var result_ = await base.ExecuteTask(logGuid, contractDetail, batchLogItem);
            // When no file was found, the base has already produced a general error, and that
            // error is returned without posting anything.
            if (_fileInfoExt == null) return result_;
            // The post always goes to the sync URL constant.
            String url = _sellazaParams.Url + UPLOAD_PAIN_SYNC_URL;
            // Compress the File Content and Base64 Encode the CompressedBytes as a String
            var requestBody = new Pain001UploadRequest
            {
                sprache = string.IsNullOrEmpty(Language) ? "de" : Language,
                pain001_datei_name = _fileInfoExt.ValnerelFileInfo.ValnerelFilename,
                pain001_datei_inhalt = transformFileBytesForUpload(_fileInfoExt.ContentBytes)
            };
            // Newtonsoft serializes the request type's members as the JSON fields. When Language
            // is null or empty, "de" is sent as the language.
            var jsonPayload = JsonConvert.SerializeObject(requestBody);

            // The request is a POST with no query parameters. Its JSON body is built above.
            XHttpWebRequestPar requestPar_ = QuickLinkJob.CreateHttpRequest(HttpMethod.Post, url, null, jsonPayload, _sellazaParams);

            // AuthCookies must not be null here. An empty collection simply sends the request
            // without cookies.
            if (AuthCookies.Count > 0) requestPar_.Cookies.Add(AuthCookies);

            // The session label is a fixed string. The original file name is logged only when file
            // info is present.
            await _valnerelLogger.DebugTask(_logType,
                            "UploadPayment SessionType = \"{0}\" OriginalFileName = \"{1}\" - POST Url = \"{2}\" ProxyUrl =\"{3}\" Timeout = \"{4}\"",
                            "Pain0001",
                            _fileInfoExt != null && _fileInfoExt.ValnerelFileInfo != null ? _fileInfoExt.ValnerelFileInfo.OriginalName : string.Empty,
                            requestPar_.Url,
                            requestPar_.ProxyUrl,
                            requestPar_.Timeout);

            XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Post(requestPar_);
            
            // Check Request was successful or not
            if (response_.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The async case is detected by a plain substring search on the response text, not
                // by parsing it. Any 200 body containing "upload_id" takes that path.
                if (response_.XmlData.Contains("upload_id"))
                    result_ = await processAsyncPain002Download(response_.XmlData);
                else
                {
                    // The response file name is derived from the original upload name with an
                    // "xml" extension.
                    var resultFileName = await _fileManager.GenerateResponseFileNameTask("QuickLink", _fileInfoExt.ValnerelFileInfo.OriginalName, "xml");

                    // The whole response body is stored as the bank result under this fixed
                    // file-type code. If storing fails, the result is a general error instead of
                    // the "accepted" continue result.
                    if (await _fileManager.AddFile2BatchLogItem(
                            batchLogItem, contractDetail,
                            resultFileName, response_.XmlData,
                            "AUTO.PTK.QL.P002", FilePurposeDTO.BankResult))
                        result_ = await processContinue(StringResource.QL_Pain001Accepted, 200);
                    else
                        result_ = await processGeneralError(StringResource.QL_CouldntWriteBatch, null);

                }
            }
            else
            {                
                // For a non-200 status, the message is looked up for the sync-upload scenario, and
                // the response body is passed along as detail.
                result_ = await processNetworkCommError(ErrorCodesAndMessages.GetMessage(ECommScenario.eUploadSync, (int)response_.StatusCode), response_.XmlData, (int)response_.StatusCode);
            }

            // This runs after either branch, so the status code and the full response body are
            // logged for every attempt.
            await _valnerelLogger.DebugTask(_logType, "UploadPayment StatusCode = \"{0}\" Data =\"{1}\"", (int)response_.StatusCode, response_.XmlData);

            return result_;
        }

        protected override Task<ExeResult> processFileUpload(string logGuid, FileInfoExt fileInfoExt)
        {
            return null;
        }

        protected async Task<ExeResult> processAsyncPain002Download(string payload)
        {
            ExeResult result_ = new ExeResult();
            await _valnerelLogger.DebugTask(_logType, "Entered processAsyncPain0002Download : ");
            // The payload is expected to be JSON that matches Pain001UploadId. Malformed text
            // makes Newtonsoft throw here.
            var resultWithUploadId = JsonConvert.DeserializeObject<Pain001UploadId>(payload);
            await _valnerelLogger.DebugTask(_logType, "Exited processAsyncPain0002Download : ");
            return result_;
        }

    }
}
