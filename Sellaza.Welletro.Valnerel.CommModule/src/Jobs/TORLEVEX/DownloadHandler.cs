/*
 * Downloads one kind of bank document with an authenticated REST POST and stores it in a staging
 * file. ExecuteTask creates the staging file, builds the JSON body through getPayload and posts it
 * to the base URL plus a fixed path plus the document type. A 200 reply whose body mentions
 * "notification" goes to processErrorInDownload; any other 200 reply goes to
 * processDownloadedFile, which picks the CAMT, MT or e-document writer by document type; any other
 * status becomes a network error. The document type, override dates and base URL are fixed at
 * construction, but AuthCookies is read only when the request is built, so it has to be set before
 * ExecuteTask runs. Every outcome becomes an ExeResult through the inherited process* helpers.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Net;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX
{
    /// <summary>
    /// Uses the result helpers of CommResultsHandler (processContinue, processGeneralError and
    /// others) to turn each outcome into an ExeResult. Each instance handles the single document
    /// type given to its constructor.
    /// </summary>
    public class DownloadHandler : CommResultsHandler , ISessionHandler
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly TORLEVEXParams _sellazaParams;
        protected readonly BatchLogDTO _batchLogDto;
        protected readonly IFileCompression _fileCompression;

        protected string _documentType;
        protected string _baseUrl;
        /// <summary>
        /// Path segment placed between the base URL and the document type: for a base URL B and
        /// type camt053, the request goes to B/rest/thirdparty/camt053.
        /// </summary>
        protected const string DOWNLOAD_URL = "/rest/thirdparty/";

        protected OverrideParameters _overrideParams;

        /// <summary>
        /// Session cookies attached to the download request. They are not obtained in this class,
        /// so the caller assigns them beforehand.
        /// </summary>
        public CookieCollection AuthCookies { get; set; }

        public DownloadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform,
                               IValnerelLogManager valnerelLogger, LogType logType, BatchLogDTO batchLogDto, TORLEVEXParams sellazaParams, string docType, OverrideParameters parameters, string baseUrl)
            : base(valnerelLogger, logType)
        {
            _specificPlatform = specificPlatform;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
            // This file manager creates the staging file and also writes plain, non-archive
            // content into it.
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _batchLogDto = batchLogDto;
            _documentType = docType;
            _overrideParams = parameters;
            _baseUrl = baseUrl;
        }

        /// <summary>
        /// Always false, so a finished download never asks for the session to be marked inactive.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }

        //Public method that does the download
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // This default result is what gets returned when the request or processing throws,
            // because the catch below only logs the exception.
            ExeResult ret = new ExeResult();

            // create the file for the download
            CommModuleFileInfo fileInfo = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.Staging);
            FileInfoExt fileInfoExt = new FileInfoExt { FileId = fileInfo.FileId };

            string url = _baseUrl + DOWNLOAD_URL + _documentType;
            // create web request from the document params (type specific)
            XHttpWebRequestPar reqData = TORLEVEXJob.CreateHttpRequest(HttpMethod.POST, url, null, getPayload(), _sellazaParams);
            reqData.AcceptLanguage = "de";
            reqData.Accept = "application/json";
            reqData.Cookies = AuthCookies;

            try
            {
                XHttpWebResponse webResponse = await _specificPlatform.HttpWebRequest.Post(reqData);
                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    // Error replies also arrive with status 200, so a body that contains
                    // "notification" anywhere is handled as an error object before anything is
                    // written to the file.
                    if(!String.IsNullOrEmpty(webResponse.XmlData) && webResponse.XmlData.Contains("notification")) {
                        // an error occured
                        ret = await processErrorInDownload(webResponse.XmlData);
                        return ret;
                    }

                    ret = await processDownloadedFile(webResponse, fileInfo);
                }
                else
                {
                    // For a non-200 status, the reply body and the numeric status code go into the
                    // network error, with -99 as the last code argument.
                    ret = await processNetworkCommError(StringResource.TORLEVEX_ResponseWasNotOK, webResponse.XmlData,(int)webResponse.StatusCode,-99);
                }
            }
            catch (Exception exc)
            {
                String errMsg = StringResource.TORLEVEX_ErrorInDownloading + _documentType;
                // Exceptions from the post or from any processing step end here, including
                // malformed error JSON; ret keeps its earlier value, normally the default from the
                // start.
                await _valnerelLogger.FatalExceptionTask(_logType, exc, errMsg);
            }

            return ret;
        }


        /// <summary>
        /// Chooses a writer by document type and first checks that the part of the response it
        /// needs is not empty: CAMT and e-documents read the raw bytes, while MT types read the
        /// text body.
        /// </summary>
        protected async Task<ExeResult> processDownloadedFile(XHttpWebResponse webResponse, CommModuleFileInfo fileInfo)
        {
            ExeResult ret = null;
            string errMsg = null;
            switch (_documentType)
            {
                case "camt053":
                case "camt054":
                    if (webResponse.ByteContents == null || webResponse.ByteContents.Length == 0)
                    {
                        errMsg = StringResource.TORLEVEX_XmlNullOrEmpty;
                    }
                    else
                    {
                        ret = await processCAMT(webResponse, fileInfo);
                    }
                    break;
                case "mt940":
                case "mt571":
                    if (String.IsNullOrEmpty(webResponse.XmlData))
                    {
                        errMsg = StringResource.TORLEVEX_XmlNullOrEmpty;
                    }
                    else
                    {
                        ret = await processMT(webResponse.XmlData, fileInfo);
                    }
                    break;

                case "receiptDocuments":
                    if (webResponse.ByteContents == null || webResponse.ByteContents.Length == 0)
                    {
                        errMsg = StringResource.TORLEVEX_XmlNullOrEmpty;
                    }
                    else
                    {
                        ret = await processEDOC(webResponse, fileInfo);
                    }
                    break;
                default:
                    break;
            }
            // Only the empty-content checks set errMsg, so a result coming from a writer is passed
            // through unchanged.
            if (!String.IsNullOrEmpty(errMsg))
            {
                ret = await processGeneralError(errMsg);
            }
            return ret;
        }

        protected async Task<ExeResult> processErrorInDownload(String jsonPayload)
        {
            // Only the first notification item decides the outcome. An empty item list or
            // unexpected JSON throws, and the catch in ExecuteTask handles it.
            ErrorObject jObj = JsonConvert.DeserializeObject<ErrorObject>(jsonPayload);

            // check if this is simply no results
            if (jObj.notification.items[0].severity == "WARNING" && jObj.notification.items[0].key == "server.validation.noResults")
            {
                // A WARNING with the noResults key means the query matched nothing, so it is
                // reported as no data rather than as an error.
                return await processNoData(jObj.notification.items[0].message);
            }

            // Every other notification becomes a general error that carries the server's message
            // text.
            return await processGeneralError(jObj.notification.items[0].message);
        }

        // processes an camt response: decompresses into files and writes it to DB
        protected async Task<ExeResult> processCAMT(XHttpWebResponse response, CommModuleFileInfo fileInfo)
        {
            ExeResult result = null;
            try
            {
                // A zip payload is unpacked at the staging path, and any other payload is written
                // there byte for byte; both paths then report continue with code 200.
                if (_specificPlatform.FileCompression.IsValidZipArchive(response.ByteContents))
                {
                    _specificPlatform.FileCompression.WriteArchiveContentsToFile(response.ByteContents, fileInfo.FullFilePath, true);
                }
                else
                {
                    await _fileManager.Write2File(fileInfo.FullFilePath, response.ByteContents);
                }

                result = await processContinue("CAMT file downloaded", 200);
            }
            catch (Exception ex)
            {
                // Failures while writing or unpacking become a general error that includes the
                // exception.
                result = await processGeneralError(StringResource.TORLEVEX_ErrorWrittingCAMT, ex);
            }
            return result;
        }

        // process an mt response: decodes base64
        protected async Task<ExeResult> processMT(string contents, CommModuleFileInfo fileInfo)
        {
            ExeResult result = null;
            try
            {
                // The MT text body is JSON whose document field holds base64; the decoded bytes
                // may themselves be a zip archive.
                var encDoc = JsonConvert.DeserializeObject<EncodedDocument>(contents);
                var unencodedDocument = Convert.FromBase64String(encDoc.document);

                // When the decoded bytes are a zip, the decompressed bytes replace them, so the
                // file receives the unpacked content.
                if(_specificPlatform.FileCompression.IsValidZipArchive(unencodedDocument)) {
                    byte[] decompessed = _specificPlatform.FileCompression.DecompressBytes(unencodedDocument);
                    // The decompressed text is put into contents, and the file below is written
                    // from the decompressed bytes.
                    contents = Encoding.UTF8.GetString(decompessed, 0, decompessed.Length);
                    unencodedDocument = decompessed;
                }

                await _fileManager.Write2File(fileInfo.FullFilePath, unencodedDocument);
                result = await processContinue(_documentType + " downloaded", 200);
            }
            catch (Exception exception)
            {
                // Failures in JSON parsing, base64 decoding and writing all end here as a general
                // error.
                result = await processGeneralError(StringResource.TORLEVEX_ErrorProcessingMT, exception);
            }
            return result;
        }

        // processes an e-document zip file: decompresses it in to a subfolder to the original file
        protected async Task<ExeResult> processEDOC(XHttpWebResponse response, CommModuleFileInfo fileInfo)
        {
            ExeResult result = null;
            try
            {
                // TORLEVEX sends a file that is actually zip, so might as well extract it
                if (_specificPlatform.FileCompression.IsValidZipArchive(response.ByteContents))
                {
                    // Same handling as processCAMT: a zip archive is unpacked at the staging path,
                    // and any other payload is written unchanged.
                    _specificPlatform.FileCompression.WriteArchiveContentsToFile(response.ByteContents, fileInfo.FullFilePath, true);
                }
                else
                {
                    await _fileManager.Write2File(fileInfo.FullFilePath, response.ByteContents);
                }

                result = await processContinue("E-documents downloaded", 200);
            }
            catch (Exception ex)
            {
                // The error text here is the download error message with the document type
                // appended.
                result = await processGeneralError(StringResource.TORLEVEX_ErrorInDownloading + _documentType, ex);
            }
            return result;
        }

        /// <summary>
        /// Builds the JSON request body: a file request for camt053 and camt054, an MT940 request
        /// for mt940, and an e-documents request for any other type. Each branch copies only
        /// non-empty override dates, then sets FETCHED when either date field is non-null and
        /// NOT_FETCHED otherwise. Example: initialized overrides with StartDate given and EndDate
        /// empty set dateFrom and give FETCHED; overrides that are not initialized copy no dates
        /// and give NOT_FETCHED.
        /// </summary>
        protected string getPayload()
        {
            string ret = String.Empty;
            if (_documentType == "camt053" || _documentType == "camt054")
            {
                DownloadFileRequest download = new DownloadFileRequest();

                // Check overrideParams for start/end dates
                if (_overrideParams.Initialized)
                {
                    // If startDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.StartDate))
                    {
                        download.dateFrom = _overrideParams.StartDate;
                    }

                    // If endDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.EndDate))
                    {
                        download.dateTo = _overrideParams.EndDate;
                    }

                    // At least one of the two dates should be available sBefore it's sent in the request
                    if (download.dateFrom != null || download.dateTo != null)
                    {
                        download.documentFetchedQueryType = "FETCHED";
                    }
                    else
                    {
                        download.documentFetchedQueryType = "NOT_FETCHED";
                    }
                }
                else
                {
                    // If not, we leave the type to NOT_FETCHED
                    download.documentFetchedQueryType = "NOT_FETCHED";
                }

                // Serialized with default Newtonsoft settings, so each field is sent under its
                // property name as declared in the request class.
                ret = JsonConvert.SerializeObject(download);
            }
            else if (_documentType == "mt940")
            {
                // MT940 requests carry a fixed default file name and set moneyAccountIban to null.
                Mt940Request mt940 = new Mt940Request { defaultFileName = "mt940file", moneyAccountIban = null };

                // Check overrideParams for start/end dates
                if (_overrideParams.Initialized)
                {
                    // If startDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.StartDate))
                    {
                        mt940.dateFrom = _overrideParams.StartDate;
                    }

                    // If endDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.EndDate))
                    {
                        mt940.dateTo = _overrideParams.EndDate;
                    }

                    // At least one of the two dates should be available sBefore it's sent in the request
                    if (mt940.dateFrom != null || mt940.dateTo != null)
                    {
                        mt940.documentFetchedQueryType = "FETCHED";
                    }
                    else
                    {
                        mt940.documentFetchedQueryType = "NOT_FETCHED";
                    }
                }
                else
                {   
                    // If not, we leave the type to NOT_FETCHED
                    mt940.documentFetchedQueryType = "NOT_FETCHED";
                }

                ret = JsonConvert.SerializeObject(mt940);
            }
            else
            {
                // Every type other than camt053, camt054 and mt940 reaches this branch, which uses
                // a fixed zip name and index type.
                EDocumentsRequest receiptDocuments = new EDocumentsRequest { zipFileName = "E-document", documentIndexType = "TYPE_NO_INDEX" };

                // Check overrideParams for start/end dates
                if (_overrideParams.Initialized)
                {
                    // If startDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.StartDate))
                    {
                        receiptDocuments.dateFrom = _overrideParams.StartDate;
                    }

                    // If endDate parameter is available, pass it with the query
                    if (!String.IsNullOrEmpty(_overrideParams.EndDate))
                    {
                        receiptDocuments.dateTo = _overrideParams.EndDate;
                    }

                    // At least one of the two dates should be available sBefore it's sent in the request
                    if (receiptDocuments.dateFrom != null || receiptDocuments.dateTo != null)
                    {
                        receiptDocuments.documentFetchedQueryType = "FETCHED";
                    }
                    else
                    {
                        receiptDocuments.documentFetchedQueryType = "NOT_FETCHED";
                    }
                }
                else
                {
                    // If not, we leave the type to NOT_FETCHED
                    receiptDocuments.documentFetchedQueryType = "NOT_FETCHED";
                }
 
                 ret = JsonConvert.SerializeObject(receiptDocuments);
            }
            return ret;
        }
    }
}
