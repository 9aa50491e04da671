using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
    /// <summary>
    /// Downloads camt053, camt054 and besr documents. The besr type is routed to the MT endpoint
    /// and sends no language parameter; the other types use the ISO endpoint.
    /// </summary>
    public class IsoDownloadHandler : DownloadHandler
    {
        private Guid batchLogItemId;
        protected bool _useQueryLanguage = true;
        
        public IsoDownloadHandler(IValnerelIntraService valnerelIntraService
            , IHelperManager specificPlatform
            , IValnerelLogManager valnerelLogger
            , LogType logType
            , BatchLogDTO batchLogDto
            , Guid batchLogItemId
            , QuickLinkParams sellazaParams
            , string docType
            , CookieCollection authCookies
            , QuickLinkOverrideParameters dbgParams
            , string language)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, docType, authCookies, dbgParams)
        {
            // DOWNLOAD_URL must be set here because buildUrlQuery appends it directly after the
            // base URL.
            DOWNLOAD_URL = docType == "besr" ? "/secure/api/offline-mt/v1/" : "/secure/api/offline-iso/v1/";
            _useQueryLanguage = docType != "besr";
            Language = language;
            this.batchLogItemId = batchLogItemId;
        }

        /// <summary>
        /// With override parameters the query is built from them; otherwise it asks for all
        /// accounts up to today without copies. Example for camt053 with no language set: base +
        /// "/secure/api/offline-iso/v1/camt053/all?&amp;sprache=de&amp;bis=2024-05-01&amp;kopie=false".
        /// </summary>
        protected override string buildUrlQuery()
        {
            var strBld = new StringBuilder(_sellazaParams.Url);
            strBld.Append(DOWNLOAD_URL).Append(_documentType);

            if (_debugParams.Initialized)
            {
                // An IBAN is framed by slashes, so the query string follows "/IBAN/?".
                if (!string.IsNullOrEmpty(_debugParams.IBAN))
                    strBld.Append('/').Append(_debugParams.IBAN).Append('/');
                else
                    strBld.Append("/all");

                // Each optional parameter ends with "&", so a trailing "&" may remain when kopie
                // is not given.
                strBld.Append("?");
                if (_useQueryLanguage)
                {
                    strBld.Append(string.IsNullOrEmpty(Language) ? "sprache=de&" : "sprache=" + Language + "&");
                }
                if (!string.IsNullOrEmpty(_debugParams.StartDate))
                    strBld.Append("von=").Append(_debugParams.StartDate).Append("&");

                if (!string.IsNullOrEmpty(_debugParams.EndDate))
                    strBld.Append("bis=").Append(_debugParams.EndDate).Append("&");

                if (!string.IsNullOrEmpty(_debugParams.Copies))
                    strBld.Append("kopie=").Append(_debugParams.Copies);
            }
            else
            {
                strBld.Append("/all");
                // besr queries carry no parameters at all, not even the date.
                if (_documentType== "besr")
                    return strBld.ToString();

                if (_useQueryLanguage)
                {
                    // The "&bis" appended below is only preceded by "?" when the language block
                    // has run.
                    strBld.Append("?").Append(string.IsNullOrEmpty(Language) ? "&sprache=de" : "&sprache=" + Language);
                }
                // Local time, so the end date follows the machine's own date.
                var currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                strBld.Append("&bis=").Append(currentDate).Append("&kopie=false");
            }
            return strBld.ToString();
        }
        /// <summary>
        /// Any type other than camt053 or camt054 is read as a besr response.
        /// </summary>
        protected override byte[] getDownloadedFileContents(string jsonPayload, string fullPath)
        {
            string documentContent;

            if (_documentType == "camt053")
                documentContent = JsonConvert.DeserializeObject<Camt053DownloadResponse>(jsonPayload).camt053_datei_inhalt;
            else if (_documentType == "camt054")
                documentContent = JsonConvert.DeserializeObject<Camt054DownloadResponse>(jsonPayload).camt054_datei_inhalt;
            else
                documentContent = JsonConvert.DeserializeObject<EsrDownloadResponse>(jsonPayload).besr_datei_inhalt;

            // Blocks on the async call. For a zip archive that has already been stored or written
            // to disk it returns the target file as it now is, so the caller keeps it.
            return processContentData(documentContent, fullPath).Result;
        }

        protected override string getJsonPayload() { return string.Empty; }

        /// <summary>
        /// Process the Return Code and set internal state accordingly in the internal Result object.
        /// </summary>
        /// <param name="returnCode">The Http(s) response code from the Network Response</param>
        /// <returns>ExeResult object containing the contextual information</returns>
        protected override async Task<ExeResult> processErrorReturnCode(int returnCode)
        {
            ExeResult result = null;
            String message = ErrorCodesAndMessages.GetMessage(ECommScenario.eIsoDownload, returnCode);
            result = await processNetworkCommError(message, string.Empty, returnCode, returnCode);
            
            // 404 and 400 mean no data is available; the session reports this as a normal end with
            // result code 0, not as an error.
            if (returnCode == (int)HttpStatusCode.NotFound || returnCode == (int)HttpStatusCode.BadRequest)
            {
                result.Status = ExeStatus.IspNoMoreData;
                result.Result.ResultCode = 0;
            }

            return result;
        }

        /// <summary>
        /// Returns the decoded bytes, or, when they form a zip archive, the target file's content
        /// after the archive was handled: empty when it was stored with the batch log item, the
        /// list of extracted files when it was written to disk. Throws FormatException if the
        /// input is not valid Base64.
        /// </summary>
        protected async Task<byte[]> processContentData(string base64FileResponse, string filePath)
        {
            byte[] zippedContent = Convert.FromBase64String(base64FileResponse);
            // Check if it is a Zip Archive. In this case the file content has to be written to the local filesystem
            // as most of the Communication partner systems do not yet support zip archives.
            if (_specificPlatform.FileCompression.IsValidZipArchive(zippedContent))
            {
                // The archive is written to filePath only if storing it with the batch log item
                // fails.
                if (!await _valnerelIntraService.StoreZipContent2BatchLogItem(
                    zippedContent, _batchLogDto.ContractId, batchLogItemId, null, null, null, null, _documentType, FilePurposeDTO.BankResult).ConfigureAwait(true))
                    _specificPlatform.FileCompression.WriteArchiveContentsToFile(zippedContent, filePath, true);
                return await _specificPlatform.FileManager.ReadAllBytes(filePath);
            }
            return zippedContent;
        }

    }
}
