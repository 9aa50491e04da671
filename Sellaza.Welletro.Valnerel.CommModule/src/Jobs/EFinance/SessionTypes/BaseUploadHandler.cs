/*
 * Builds multipart file uploads for e-finance sessions, posts them and turns the server's reply
 * into an UploadResponse. Derived handlers call UploadTask. It assembles the form body with
 * GetContent, posts it through the platform HTTP helper in HttpPostTask and reads the result codes
 * from the returned page in GetUploadResponse. The session id, contract and session type are fixed
 * at construction, so a handler serves only the session it was created for. Errors while posting
 * or parsing become ResultCode -1 and are logged, while errors while building the body propagate.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes
{
    public abstract class BaseUploadHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly SellazaParams _sellazaParams;
        private readonly SessionTypeDTO _type;
        private readonly EFinanceContractDTO _contract;
        /// <summary>
        /// Sent as p_sess_id with every upload; it stays fixed for the handler's lifetime.
        /// </summary>
        private readonly string _sessionId;

        /// <summary>
        /// Has to match the boundary written into the Content-Type string in HttpPostTask; if the
        /// two differ, the server cannot split the body into its parts.
        /// </summary>
        private const string Boundary = "---------------------------0123456789012";

        protected BaseUploadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger,
            LogType logType, SellazaParams sellazaParams, SessionTypeDTO type, EFinanceContractDTO contract, string sessionId)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _type = type;
            _contract = contract;
            _sessionId = sessionId;
        }

        #region customer and ISP request / response methods

        protected async Task<UploadResponse> UploadTask(FileInfoExt fileInfoExt,
            string fileRef, int prio, int auftrBest, int einzelBest, int ausfBest, int lohnzahlung, int fileFormat, BatchLogItemDTO batchLogItem, int sessionExit, string logGuid, ContractDetailDTO contractDetail)
        {
            UploadResponse retVal;

            // File formats 5 and 8 go to the XML upload endpoint and skip the payment option
            // fields in GetContent; every other format uses the plain file endpoint.
            bool isXmlUpload = ((fileFormat == 5) || (fileFormat == 8));

            string composedUrl = String.Format(isXmlUpload ? "https://{0}/ef/secure/fsw/appl/upload/xmlfile" : "https://{0}/ef/secure/fsw/appl/upload/file", "e-finance.postfinance.ch");
            // The body is built outside the try, so a failure here, such as null file content
            // reaching the MemoryStream, propagates to the caller instead of becoming ResultCode
            // -1.
            string content = await GetContent(isXmlUpload, fileInfoExt, fileRef, prio, auftrBest, einzelBest, ausfBest, lohnzahlung, fileFormat, batchLogItem, sessionExit);

            ExceptionDispatchInfo exceptionHandler = null;
            UploadResponse uploadResponse;
            try
            {
                // Post the request
                string postResult = await HttpPostTask(logGuid, content, composedUrl);

                uploadResponse = GetUploadResponse(logGuid, postResult, fileInfoExt, content);
                return uploadResponse;
            }
            catch (WebException webEx)
            {
                // The exception is captured, not rethrown; it is logged only after the catch
                // blocks, and the caller just sees ResultCode -1 with the message.
                exceptionHandler = ExceptionDispatchInfo.Capture(webEx);
                uploadResponse = new UploadResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = $"LogGuid = \"{logGuid}\" WebException in DtaUploadHandler.UploadTask: Message = \"{webEx.Message}\""
                    }
                };
            }
            catch (Exception ex)
            {
                exceptionHandler = ExceptionDispatchInfo.Capture(ex);
                uploadResponse = new UploadResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = $"LogGuid = \"{logGuid}\" Exception in DtaUploadHandler.UploadTask: Message = \"{ex.Message}\""
                    }
                };
            }

            if (exceptionHandler?.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, exceptionHandler.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }
            return uploadResponse;
        }

        private UploadResponse GetUploadResponse(string logGuid, string postResult, FileInfoExt fileInfoExt, string content)
        {
            UploadResponse upRes = new UploadResponse
            {
                Result = new Result(),
                Request = content
            };

            // Extract the error code from the HTML stream
            string strErrorCode = StringUtil.ExtractSubString(postResult, "BEGIN_ERROR_NUMB", "END_ERROR_NUMB");
            string strErrorMessage = StringUtil.ExtractSubString(postResult, "BEGIN_ERROR_MSG", "END_ERROR_MSG");

            // A page without error-number markers is treated as unexpected and reported as code
            // 99, as is one whose number does not parse as an integer.
            if (string.IsNullOrEmpty(strErrorCode))
            {
                upRes.Result.ResultCode = 99;
                upRes.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Unexpected page received! <ErrorCode>";
                return upRes; // unexpected page received!
            }
            int errorCode;
            if (!int.TryParse(strErrorCode, out errorCode))
            {
                upRes.Result.ResultCode = 99;
                upRes.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Unexpected page received! <ErrorCode> Not an integer.";
                return upRes; // unexpected page received!
            }
            // A non-zero number, for example 12, is returned as code 12 with the server's message
            // and leaves UploadData unset.
            upRes.Result.ResultCode = errorCode;
            upRes.Result.ResultDescription = strErrorMessage;

            // Code 0 alone is not success: the data block has to read FILE_ACCEPTED, or the result
            // becomes code 1 with that data in the description; in both cases the data is kept in
            // UploadData.
            if (strErrorCode.Length > 0 && errorCode == 0)
            {
                // OK: Get other info for the file read from the response
                upRes.Result.ResultCode = 0;
                string strData = StringUtil.ExtractSubString(postResult, "BEGIN_DATA", "END_DATA");
                if (strData != "FILE_ACCEPTED")
                {
                    upRes.Result.ResultCode = 1;
                    upRes.Result.ResultDescription = $"HTTP Response: '{strData}'";
                }
                upRes.UploadData = strData;
            }
            return upRes;
        }

        private async Task<string> HttpPostTask(string logGuid, string httpBody, string composedUrl)
        {
            Encoding enc = Encoding.GetEncoding("ISO-8859-1");
            int? timeout = null;
            // This uses Constants.UserAgent, not the user agent in SellazaParams, and sets no
            // proxy. The logout does set a proxy.
            string userAgent = Constants.UserAgent;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Url = \"{1}\" RequestMessage = \"{2}\"", logGuid, composedUrl, httpBody);
            XHelper.ServiceContracts.Data.XHttpWebRequestPar webPar = new XHelper.ServiceContracts.Data.XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.POST,
                Url = composedUrl,
                Timeout = timeout,
                UserAgent = userAgent,
                ContentType = "multipart/form-data;boundary=---------------------------0123456789012",
                RequestEncoding = enc,
                ResponseEncoding = enc,
                Message = httpBody
            };

            var res = await _specificPlatform.HttpWebRequest.Post(webPar);
            // A null response becomes an empty string, which the caller then parses like any other
            // page.
            string resData = res != null ? res.XmlData : string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);
            return resData;
        }

        private async Task<string> GetContent(bool isXmlUpload, FileInfoExt fileInfoExt,
            string fileRef, int prio, int auftrBest, int einzelBest, int ausfBest, int lohnzahlung, int fileFormat, BatchLogItemDTO batchLogItem, int sessionExit)
        {
            string EFinanceSWCodeDefault = "572";
            string EFinanceSWVersionDefault = "4.40830(f)";
            // Origin code and version can be overridden for each batch item through its parameter
            // XML; otherwise these defaults are sent.
            string eFinanceSWCode = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "efinanceswcode", "value", EFinanceSWCodeDefault);
            string eFinanceSWVersion = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "efinanceswversion", "value", EFinanceSWVersionDefault);
            MultipartFormDataContent form = new MultipartFormDataContent(Boundary);

            if (!isXmlUpload) // i.e. not SPS files
            {
                // require either Auftragsbestätigung ODER Einzelbestätigung
                if (auftrBest != 1)
                    auftrBest = 2;

                // require either Ausführungsbestätigung ODER Einzelbestätigung
                if (ausfBest != 1)
                    ausfBest = 2;
                // By now both confirmation codes are 1 or 2: a 1 stays, and anything else, for
                // example 0 or 3, has become 2. Field names are written with their own quote
                // characters.
                form.Add(new StringContent(fileRef), "\"p_file_ref\"");
                form.Add(new StringContent(prio.ToString()), "\"p_prio_cd\"");
                form.Add(new StringContent(auftrBest.ToString()), "\"p_bestaet_auftr_ert_cd\"");
                // The single-confirmation field is sent only for a positive value; 0 or a negative
                // value leaves it out of the form.
                if (einzelBest > 0)
                    form.Add(new StringContent(einzelBest.ToString()), "\"p_bestaet_auftr_e_cd\"");
                form.Add(new StringContent(ausfBest.ToString()), "\"p_bestaet_auftr_cd\"");
                form.Add(new StringContent(lohnzahlung.ToString()), "\"p_lohnzahlung\"");
            }

            // These five fields go into every upload, XML or not.
            form.Add(new StringContent(_sessionId), "\"p_sess_id\"");
            form.Add(new StringContent(fileFormat.ToString()), "\"p_file_format\"");
            form.Add(new StringContent(eFinanceSWCode), "\"p_ursprung\"");
            form.Add(new StringContent(eFinanceSWVersion), "\"p_ursprung_vers\"");
            form.Add(new StringContent(sessionExit.ToString()), "\"p_sess_exit\"");

            // The file part always gets Content-Type text/plain, whatever the format, and the file
            // name sent is the file's original path.
            StreamContent file = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            file.Headers.Remove("Content-Type");
            file.Headers.Add("Content-Type", "text/plain");
            file.Headers.ContentDisposition = (new ContentDispositionHeaderValue("form-data") { Name = "\"p_kd_file_name\"", FileName = fileInfoExt.ValnerelFileInfo.OriginalPath });
            form.Add(file, "\"p_kd_file_name\"", fileInfoExt.ValnerelFileInfo.OriginalPath);
            // The multipart body is turned into a string here and sent encoded as ISO-8859-1. The
            // bytes are read as ISO-8859-1, so the file content is kept byte for byte.
            byte[] body = await form.ReadAsByteArrayAsync();
            return Encoding.GetEncoding("ISO-8859-1").GetString(body);
        }

        /// <summary>
        /// p_file_ref: Dies ist ein selbst bestimmbarer Bezeichner für die hochgeladene Datei (Max 20 Zeichen)
        /// </summary>
        protected string GenPostfinanceFileRef(string fileName)
        {
            // Keeps the last 20 characters and turns backslashes into slashes:
            // "C:\exports\orders\file01.txt" (28 characters) gives "ts/orders/file01.txt". Names
            // of 20 characters or fewer are kept whole.
            return fileName.Substring(Math.Max(0, fileName.Length - 20)).Replace("\\", "/");
        }
        #endregion

    }
}
