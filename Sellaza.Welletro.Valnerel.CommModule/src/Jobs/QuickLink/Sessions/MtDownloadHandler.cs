/*
 * Fetches MT-format bank documents in a QuickLink session. The overrides build the fetch URL for
 * the document type, take the file text out of the JSON response, and map HTTP error codes to
 * session results. No request payload is supplied.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
   
    public class MtDownloadHandler : DownloadHandler
    {
        
        public MtDownloadHandler(IValnerelIntraService valnerelIntraService
            , IHelperManager specificPlatform
            , IValnerelLogManager valnerelLogger
            , LogType logType
            , BatchLogDTO batchLogDto
            , QuickLinkParams sellazaParams
            , string docType
            , CookieCollection authCookies
            , QuickLinkOverrideParameters dbgParams
            , string language)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, docType, authCookies, dbgParams)
        {
            Language = language;
        }

        protected override string buildUrlQuery()
        {
            var strBld = new StringBuilder(_sellazaParams.Url);
            // With the document type "mt940" the URL becomes the configured base Url followed by
            // "/secure/api/offline-mt/v1/mt940/all". No query string is appended, so the language
            // and the debug overrides play no part here.
            strBld.Append("/secure/api/offline-mt/v1/").Append(_documentType).Append("/all");
            return strBld.ToString();
        }

        protected override byte[] getDownloadedFileContents(string jsonPayload, string fullPath)
        {
            var mt940Content = string.Empty;
            // Only "mt940" and "mt571" are read, each from its own response type. For any other
            // document type the empty string is passed on unchanged.
            if (_documentType == "mt940")
                mt940Content = JsonConvert.DeserializeObject<Mt940DownloadResponse>(jsonPayload).mt940_datei_inhalt;
            else if (_documentType == "mt571")
                mt940Content = JsonConvert.DeserializeObject<Mt571DownloadResponse>(jsonPayload).mt571_datei_inhalt;

            // The field holds the encoded file text. decompressAndDecodeContent turns it into the
            // bytes returned to the caller.
            return decompressAndDecodeContent(mt940Content);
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
            String message = ErrorCodesAndMessages.GetMessage(ECommScenario.eMtDownload, returnCode);
            // The same status code is passed as both code arguments. The message is looked up for
            // the MT download scenario.
            result = await processNetworkCommError(message, string.Empty, returnCode, returnCode);
            
            // The ISO handler in this document treats 400 and 404 as the end of data, while this
            // one uses 400 and 410. In both cases the status becomes IspNoMoreData and the result
            // code is overwritten with 0.
            if (returnCode == (int)HttpStatusCode.BadRequest || returnCode == (int)HttpStatusCode.Gone)
            {
                // There is no more data available to fetch. Break and disconnect the session
                result.Status = ExeStatus.IspNoMoreData;
                result.Result.ResultCode = 0;
            }

            return result;
        }
    }
}
