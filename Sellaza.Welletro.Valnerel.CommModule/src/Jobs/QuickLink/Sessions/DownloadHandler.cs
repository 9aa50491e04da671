/*
 * Base class for QuickLink downloads. Subclasses supply the URL, the JSON request body, the error
 * mapping for non-200 status codes, and the extraction of file bytes from the response.
 * ExecuteTask first creates the target file record, then sends a GET with the session cookies. On
 * a 200 response it extracts the bytes and writes them to that file, removes the file again if it
 * ends up empty, and returns a continue result. Failures anywhere in the request, extraction or
 * writing become general error results instead of exceptions. The decompressAndDecodeContent
 * helper turns a Base64 zip archive into its decompressed bytes.
 */
using System;
using System.IO;
using System.Net;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
    public abstract class DownloadHandler : CommResultsHandler, ISessionHandler
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly QuickLinkParams _sellazaParams;
        protected readonly BatchLogDTO _batchLogDto;
        protected readonly IFileCompression _fileCompression;
        protected readonly IValnerelIntraService _valnerelIntraService;
        protected string _documentType;
        /// <summary>
        /// Kept as given and assigned to each request as a whole, replacing the request's cookie
        /// collection.
        /// </summary>
        private CookieCollection _authenticationCookies;
        protected QuickLinkOverrideParameters _debugParams;

        public string Language { get; set; }

        protected string DOWNLOAD_URL = "";

        public DownloadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BatchLogDTO batchLogDto, QuickLinkParams sellazaParams, String docType, CookieCollection authCookies, QuickLinkOverrideParameters dbgParams) : base(valnerelLogger, logType)
        {
            _valnerelIntraService = valnerelIntraService;
            _specificPlatform = specificPlatform;
            _sellazaParams = sellazaParams;
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _batchLogDto = batchLogDto;
            _documentType = docType;
            _authenticationCookies = authCookies;
            _debugParams = dbgParams;
            _fileCompression = specificPlatform.FileCompression;
        }

        /// <summary>
        /// Always false, so ExecuteBatchLogItem never marks the session inactive after a download.
        /// </summary>
        public bool SetSessionInactive
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Executes a download task with the QuickLink api
        /// </summary>
        /// <param name="logGuid">the ValnerelLogger guid for the execution</param>
        /// <param name="contractDetail">the ContractDetailDTO</param>
        /// <param name="batchLogItem">the DTO with the data to download</param>
        /// <returns>the execution result</returns>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult_ = null;

            // The target file is created before the request so that its path can be passed to
            // getDownloadedFileContents. This call sits outside the try block, so its exceptions
            // reach the caller.
            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.FILE_FOR_SIGN);

            //Url
            string downloadUrl_ = buildUrlQuery();

            await ValnerelLogger.DebugTask(LogType, "HTTP : GET " + downloadUrl_);

            // A GET that still carries the subclass's JSON payload as its body. The null timeout
            // is passed through unchanged by CreateHttpRequest.
            var requestPar_ = QuickLinkJob.CreateHttpRequest(HttpMethod.GET, downloadUrl_, null, getJsonPayload(), _sellazaParams);
            requestPar_.Cookies = _authenticationCookies;
            try
            {
                XHelper.ServiceContracts.Data.XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Get(requestPar_);
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    await ValnerelLogger.DebugTask(LogType, "Downloaded content BEFORE extract: {0} ", response_.XmlData);
                    // A subclass returns null when there is no usable content. That is reported
                    // the same way as a failed write, as a general error.
                    byte[] fileContents_ = getDownloadedFileContents(response_.XmlData, file4DownloadedContent.FullFilePath);

                    if (fileContents_ != null)
                    {
                        await ValnerelLogger.DebugTask(LogType, "Downloaded content AFTER extract: {0} ", System.Text.Encoding.UTF8.GetString(fileContents_, 0, fileContents_.Length));
                    }
                    if (fileContents_ != null && await _fileManager.Write2File(file4DownloadedContent.FullFilePath, fileContents_).ConfigureAwait(false))
                    {
                        FileInfo fileinfo_ = new FileInfo(file4DownloadedContent.FullFilePath);
                        // An empty file is removed both from the intranet service and from disk,
                        // yet the result is still a continue result.
                        if (fileinfo_.Length == 0)
                        {
                            _valnerelIntraService.DeleteFile(file4DownloadedContent.FileId);
                            if (System.IO.File.Exists(file4DownloadedContent.FullFilePath))
                            {
                                System.IO.File.Delete(file4DownloadedContent.FullFilePath);
                            }
                        }
                        exeResult_ = await processContinue("Downloaded file sucessfully written to : " + file4DownloadedContent.FullFilePath, (int)response_.StatusCode);
                    }
                    else
                    {
                        exeResult_ = await processGeneralError("Writing to file was not OK", null);
                    }
                }
                else
                {
                    // The subclass maps the status code to a result. Any response body is logged
                    // as an error for diagnosis.
                    exeResult_ = await processErrorReturnCode((int)response_.StatusCode);
                    if (!string.IsNullOrEmpty(response_.XmlData))
                    {
                        await ValnerelLogger.ErrorTask(LogType, response_.XmlData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request, the extraction, the write or the logging becomes
                // a general error, so ExecuteBatchLogItem still updates and saves the item.
                exeResult_ = await processGeneralError("Exception while executing download task", ex);
            }

            return exeResult_;
        }

        /// <summary>
        /// Create the downloaded file`s url
        /// </summary>
        /// <returns>the url</returns>
        protected abstract string buildUrlQuery();

        /// <summary>
        /// Create the Request body
        /// </summary>
        /// <returns>the JSON string for the Request</returns>
        protected abstract string getJsonPayload();

        /// <summary>
        /// Create an error response depending on the response status code
        /// </summary>
        /// <param name="returnCode">the status code for the response</param>
        /// <returns>the response object</returns>
        protected abstract Task<ExeResult> processErrorReturnCode(int returnCode);
        /// <summary>
        /// Get the file contents from the response
        /// </summary>
        /// <param name="jsonPayload">the response body</param>
        /// <param name="fullPath">the full path of the downloaded file</param>
        protected abstract byte[] getDownloadedFileContents(string jsonPayload, string fullPath);

        /// <summary>
        /// Convert.FromBase64String throws on text that is not valid Base64. Decoded bytes are
        /// returned only when they form a valid zip archive; anything else gives null. For example,
        /// Base64 of plain XML decodes fine but is not a zip, so the result is null and ExecuteTask
        /// reports a failed write.
        /// </summary>
        protected byte[] decompressAndDecodeContent(string content_)
        {
            byte[] bytes_ = null;
            System.Byte[] unencodedContent_ = Convert.FromBase64String(content_);
            if (_fileCompression.IsValidZipArchive(unencodedContent_))
            {
                bytes_ = _fileCompression.DecompressBytes(unencodedContent_);
            }
            return bytes_;
        }
    }
}
