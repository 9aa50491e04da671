/*
 * Uploads a DTA payment file through QuickLink's JSON API. The base UploadHandler.ExecuteTask runs
 * first and sets _fileInfoExt; if it did not, its result is returned unchanged. Otherwise the file
 * name and transformed content are serialized to JSON and POSTed with the session cookies. A 200
 * response with a body is stored on the batch log item as the bank receipt and yields a continue
 * result. An empty body or any other status yields a communication error.
 */
using System;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
    public class DtaUploadHandler : UploadHandler
    {

        public DtaUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BatchLogDTO batchLogDto,
                                QuickLinkParams sellazaParams, System.Net.CookieCollection authCookies) :
            base(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, authCookies)

        {
            DocumentType = "dta";
            _fileExtension = FileExtension.DTA;
        }

        public override async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The base result is returned as is when the base did not prepare the file info;
            // otherwise it is replaced below on every path.
            ExeResult result_ = await base.ExecuteTask(logGuid, contractDetail, batchLogItem);
            if (_fileInfoExt == null)
            {
                return result_;
            }
            string url_ = _sellazaParams.Url + UPLOAD_DTA_URL;

            // The JSON field names match DtaUploadRequest's properties, since JsonConvert
            // serializes the public members by name.
            string jsonPayload_ = JsonConvert.SerializeObject(new DtaUploadRequest()
            {
                dta_datei_name = _fileInfoExt.ValnerelFileInfo.ValnerelFilename,
                dta_datei_inhalt = transformFileBytesForUpload(_fileInfoExt.ContentBytes),
                sprache = "de" //"de" or "fr" or "it",
            });

            // Uploads pass a timeout of 10 * 1000, whereas downloads pass null.
            var requestPar_ = QuickLinkJob.CreateHttpRequest(HttpMethod.POST, url_, 10 * 1000, jsonPayload_, _sellazaParams);

            // Session cookies are attached only when there are any, so a request without a login
            // goes out with no cookies.
            if (AuthCookies.Count > 0)
            {
                requestPar_.Cookies.Add(this.AuthCookies);
            }

            await logManager.DebugTask(logType, "UploadPayment SessionType = \"{0}\" OriginalFileName = \"{1}\" - POST Url = \"{2}\" ProxyUrl =\"{3}\" Timeout = \"{4}\"",
                "DTA file",
                _fileInfoExt != null && _fileInfoExt.ValnerelFileInfo != null ? _fileInfoExt.ValnerelFileInfo.OriginalName : string.Empty,
                requestPar_.Url, requestPar_.ProxyUrl, requestPar_.Timeout);

            XHelper.ServiceContracts.Data.XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Post(requestPar_);

            if (response_.StatusCode == HttpStatusCode.OK)
            {
                var dtaUploadResponse_ = JsonConvert.DeserializeObject<DtaUploadResponse>(response_.XmlData);

                // The receipt file name is generated from the uploaded file's original name with a
                // ".txt" extension.
                string fileName_ = await _fileManager.GenerateResponseFileNameTask("QuickLink", _fileInfoExt.ValnerelFileInfo.OriginalName, ".txt");

                // A 200 response with an empty body counts as a communication error, not as
                // success.
                if (!String.IsNullOrEmpty(response_.XmlData))
                {
                    if (await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, fileName_, response_.XmlData, "AUTO.PTK.OFX", FilePurposeDTO.RECEIPT_BANK))
                    {
                        result_ = await processContinue(Resources.StringResource.QL_Pain001Accepted, (int)response_.StatusCode);
                    }
                    else
                    {
                        result_ = await processGeneralError(Resources.StringResource.QL_CouldntWriteBatch, null);
                    }
                }
                else
                {
                    result_ = await processNetworkCommError(Resources.StringResource.QL_Pain002Empty, string.Empty, (int)response_.StatusCode, 0);
                }
            }
            else
            {
                result_ = await processNetworkCommError("General error in file upload - failed", response_.XmlData, (int)response_.StatusCode, 0);
            }
            // Logs the status and body after every response, whatever the outcome.
            await logManager.DebugTask(logType, "UploadPayment StatusCode = \"{0}\" Data =\"{1}\"", (int)response_.StatusCode, response_.XmlData);


            return result_;

        }


        protected override Task<ExeResult> processFileUpload(string logGuid, FileInfoExt fileInfoExt)
        {
            throw new NotImplementedException();
        }

    }





}
