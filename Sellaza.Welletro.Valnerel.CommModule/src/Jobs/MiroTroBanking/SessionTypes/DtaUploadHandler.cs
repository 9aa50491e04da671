/*
 * Uploads a DTA payment file to the bank's e-banking server as a multipart form POST and turns the
 * XML reply into an ExeResult. DoUploadTask fetches the file, GetHttpMessageTask builds the form
 * body, HttpPostTask posts it, and GetUploadResponse parses the reply. When the server rejects
 * payments over their execution date, DtaChecker rewrites the body that was just sent, and the
 * rewritten body is posted again. The body and the Content-Type header share one fixed boundary,
 * and the body travels as an ISO-8859-1 string. Any non-empty XML reply is stored on the batch log
 * item as a clearing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
    public class DtaUploadHandler : BaseService, ISessionHandler
    {
        /// <summary>
        /// GetHttpMessageTask writes this between the form parts and HttpPostTask names it in the
        /// Content-Type header; the two must match or the server cannot split the body into its
        /// fields.
        /// </summary>
        private const string Boundary = "---------------------------0123456789012";

        private FileManager _fileManager;
        private SellazaEbankingParams _ebankingParams;
        /// <summary>
        /// Built in the constructor rather than injected; DoUploadTask uses it to rewrite a
        /// rejected request body before the next pass of its retry loop.
        /// </summary>
        private DtaChecker _checker;

        public DtaUploadHandler(
            IValnerelIntraService valnerelIntraService,
            IHelperManager specificPlatform,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            FileManager fileManager,
            SellazaEbankingParams ebankingParams
        )
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _fileManager = fileManager;
            _ebankingParams = ebankingParams;
            _checker = new DtaChecker(valnerelLogger, logType);
        }

        public bool SetSessionInactive => false;

        /// <summary>
        /// Runs DoUploadTask through the base class's ExecuteHandledTask, handing it this method's
        /// name, the logger and the log type; all of the upload logic lives in DoUploadTask.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            return await ExecuteHandledTask(
                async () => { return await DoUploadTask(logGuid, contractDetail, batchLogItem); },
                "DtaUploadHandler.ExecuteTask",
                ValnerelLogger,
                LogType
            );
        }

        private async Task<ExeResult> DoUploadTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult = new ExeResult();
            string adviceCode = BatchLogUtil.GetAdviceTypeCodeStr(batchLogItem);
            // DtaOhne sessions send SignImmediate = 0 in the form, and every other session type
            // sends 1.
            bool isDtaOhne = batchLogItem.Type == SessionTypeDTO.DtaOhne;

            // nRetry counts completed corrections; request holds the latest corrected body, which
            // is posted in place of the file on every pass after the first.
            int nRetry = 0;
            string request = string.Empty;
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Get file info\"", logGuid);
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            
            // The calendar is prepared once, before the loop, and the same instance is handed to
            // every correction pass.
            HolidayCalendar calendar = new HolidayCalendar(ValnerelLogger, LogType);
            calendar.PrepareList();

            UploadResponse uploadResponse;

            // At most five uploads happen: the first from the file, then up to four from corrected
            // bodies. Example: three execution-date rejections followed by a success give uploads
            // at nRetry 0, 1, 2 and 3.
            do
            {
                await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Do upload\"", logGuid);
                if (nRetry == 0)
                {
                    uploadResponse = await UploadTask(logGuid, fileInfoExt, isDtaOhne, adviceCode);
                }
                else
                {
                    uploadResponse = await UploadTask(logGuid, request);
                }

                // ResultCode 0 means the server's ErrorCode was 0, some payment count was
                // reported, and every payment was valid (see GetUploadResponse).
                if (uploadResponse.Result.ResultCode == 0)
                {
                    await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Message = \"Upload is successful - out of the loop\"", logGuid);
                    break;
                }

                // Only an execution-date error in the error payment list turns correction on; any
                // other non-zero result ends the loop and is reported as it is.
                if (!uploadResponse.IsDtaCorrectionEnabled)
                {
                    await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" \"IsCorrectDtaEnabled = \"{1}\" Message = \"Out of the loop\"", logGuid, uploadResponse.IsDtaCorrectionEnabled);
                    break;
                }

                // DoCorrection gets the calendar, the body that produced this reply and the
                // rejected payments. It works on the body that was just sent, not the original
                // file, so changes carry over from one pass to the next.
                request = await _checker.DoCorrection(calendar, uploadResponse.Request, uploadResponse.ErrPaymList);
                nRetry++;
            } while (uploadResponse.Result.ResultCode != 0 && nRetry < 5);

            // The reply is stored whether or not the upload succeeded. If storing fails, a note is
            // only appended to the upload response's description and the result code is left
            // unchanged.
            if (!string.IsNullOrEmpty(uploadResponse.XmlResponse))
            {
                string fileName = await _fileManager.GenerateResponseFileNameTask("SELLAZA", fileInfoExt.ValnerelFileInfo.OriginalName, "xml");
                if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, fileName, uploadResponse.XmlResponse, "AUTO.PTK.SELLAZA", FilePurposeDTO.Clearing))
                {
                    await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
                    uploadResponse.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
                }
            }

            exeResult.Result.ResultCode = uploadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = uploadResponse.ToString();

            // Any non-zero code yields IspContinue rather than an error status. That covers server
            // codes, parsing codes (97, 98, 99) and transport failures (-1, -100); only 0 yields
            // IspOk.
            exeResult.Status = uploadResponse.Result.ResultCode != 0 ? ExeStatus.IspContinue : ExeStatus.IspOk;
            return exeResult;
        }

        /// <summary>
        /// First attempt: builds the form body from the file and posts it. An exception becomes a
        /// response with ResultCode -1 instead of propagating, so the retry loop always gets a
        /// response; the exception is logged after the try.
        /// </summary>
        private async Task<UploadResponse> UploadTask(string logGuid, FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            ExceptionDispatchInfo capturedException = null;
            UploadResponse res;
            try
            {
                UploadContext context = await HttpPostTask(logGuid, fileInfoExt, isDtaOhne, adviceCode);
                res = GetUploadResponse(logGuid, context);
            }
            catch (WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" WebException in DtaUploadHandler.UploadTask: Message = \"{1}\"",
                    logGuid,
                    ex.Message
                );
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: Message = \"{1}\"",
                    logGuid,
                    ex.Message
                );
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Retry attempt: posts an already built body unchanged. Failures here carry ResultCode
        /// -100, which keeps them apart from first-attempt failures (-1).
        /// </summary>
        private async Task<UploadResponse> UploadTask(string logGuid, string httpBody)
        {
            ExceptionDispatchInfo capturedException = null;
            UploadResponse res;
            try
            {
                UploadContext context = await HttpPostTask(logGuid, httpBody);
                res = GetUploadResponse(logGuid, context);
            }
            catch (WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -100;
                res.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" WebException in DtaUploadHandler.UploadTask: Message = \"{1}\"",
                    logGuid,
                    ex.Message
                );
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -100;
                res.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: Message = \"{1}\"",
                    logGuid,
                    ex.Message
                );
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }

            return res;
        }

        private async Task<UploadContext> HttpPostTask(string logGuid, FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            string httpBody = await GetHttpMessageTask(fileInfoExt, isDtaOhne, adviceCode);
            return await HttpPostTask(logGuid, httpBody);
        }

        /// <summary>
        /// Returns the body that was sent together with the raw reply, so GetUploadResponse can
        /// keep the body for a later correction.
        /// </summary>
        private async Task<UploadContext> HttpPostTask(string logGuid, string httpBody)
        {
            UploadContext context = new UploadContext();
            context.Request = httpBody;
            string url = string.Empty;
            // The URL depends on the server type. For types 3 and 4, Fqdn is joined to the path
            // with a slash, as in the status URL. Any other type leaves the URL empty.
            switch (_ebankingParams.ServerType)
            {
                case 3:
                    url = string.Format(
                        "https://{0}/root/datatransfer/dta-upload",
                        _ebankingParams.Fqdn
                    );
                    break;
                case 4:
                    url = string.Format(
                        "https://{0}{1}/root/datatransfer/dta-upload",
                        _ebankingParams.Fqdn,
                        _ebankingParams.ClientPath
                    );
                    break;
            }
            ICredentials credentials = null;
            // Proxy credentials are attached only when a proxy user name is set; a password
            // without a user name is not passed on.
            if (!string.IsNullOrEmpty(_ebankingParams.HttpProxyUser))
            {
                credentials = new NetworkCredential(_ebankingParams.HttpProxyUser, _ebankingParams.HttpProxyPassword);
            }
            // ISO-8859-1 maps each byte 0–255 to exactly one character, so the body string built
            // by GetHttpMessageTask turns back into the same bytes when it is sent.
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            int? timeout = null;
            string contentType = "multipart/form-data;boundary=" + Boundary;
            string userAgent = Constants.UserAgent;
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" Url = \"{4}\" RequestMessage = \"{5}\"", logGuid, _ebankingParams.HttpProxy, _ebankingParams.HttpProxyUser, _ebankingParams.UserAgent ?? string.Empty, url, httpBody);

            XHttpWebRequestPar xar = new XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.POST,
                Url = url,
                ProxyUrl = _ebankingParams.HttpProxy,
                ProxyCredentials = credentials,
                Timeout = timeout,
                UserAgent = userAgent,
                ContentType = contentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = httpBody
            };

            XHttpWebResponse xresp = await SpecificPlatform.HttpWebRequest.Post(xar);
            // A null response is handled as an empty reply, which then goes through the same
            // ErrorCode check in GetUploadResponse as any other reply.
            string resData = xresp != null ? xresp.XmlData : string.Empty;

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);
            context.XmlResponse = resData;
            return context;
        }

        /// <summary>
        /// Maps the XML reply to a result code. It gives 99 when ErrorCode is missing or not an
        /// integer, and the server's own code when that is non-zero. It gives 98 when all four
        /// payment counts are zero, 97 when the total differs from the valid count, and 0
        /// otherwise.
        /// </summary>
        private UploadResponse GetUploadResponse(string logGuid, UploadContext context)
        {
            UploadResponse response = new UploadResponse();
            response.Result = new Result();
            response.XmlResponse = context.XmlResponse;
            response.Request = context.Request;

            string errorCode = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "ErrorCode", string.Empty);
            if (string.IsNullOrEmpty(errorCode))
            {
                response.Result.ResultCode = 99;
                response.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Unexpected page received! <ErrorCode>",
                    logGuid
                );
                return response;
            }
            int errorCodeInt;
            if (!int.TryParse(errorCode, out errorCodeInt))
            {
                response.Result.ResultCode = 99;
                response.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Unexpected page received! <ErrorCode> Not an integer.",
                    logGuid
                );
                return response;
            }

            // A non-zero server code is returned with its description (or a placeholder) at this
            // point; payment counts are read only when the server reports 0.
            response.Result.ResultCode = errorCodeInt;
            response.Result.ResultDescription = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "ErrorDescription", string.Empty);
            response.FileId = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "FileID", string.Empty);
            response.FileStatus = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "FileStatus", string.Empty);
            response.RejectCode = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "RejectCode", string.Empty);

            if (response.Result.ResultCode != 0)
            {
                if (string.IsNullOrEmpty(response.Result.ResultDescription))
                {
                    response.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Message = \"ErrorDescription not found\"", logGuid);
                }
                return response;
            }

            response.DtaStatus = new DtaStatus();

            int count = 0;
            // On a missing or non-numeric node, TryParse sets count to 0, so each absent count
            // reads as zero instead of failing the parse.
            int.TryParse(XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "DTA_PAYMENTS_COUNT", string.Empty), out count);
            response.DtaStatus.DtaPaymentsCount = count;
            int.TryParse(XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "DTA_VALID_PAYMENTS_COUNT", string.Empty), out count);
            response.DtaStatus.DtaValidPaymentsCount = count;
            int.TryParse(XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "DTA_INVALID_PAYMENTS_COUNT", string.Empty), out count);
            response.DtaStatus.DtaInvalidPaymentsCount = count;
            int.TryParse(XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "DTA_ERROR_PAYMENTS_COUNT", string.Empty), out count);
            response.DtaStatus.DtaErrorPaymentsCount = count;

            // This sum only tests whether any count was reported at all. Example: 10 payments, 8
            // valid, 0 invalid and 2 errors sum to 20, so parsing goes on; with all four nodes
            // missing the sum is 0 and the result is 98.
            count = response.DtaStatus.DtaPaymentsCount + response.DtaStatus.DtaValidPaymentsCount + response.DtaStatus.DtaInvalidPaymentsCount + response.DtaStatus.DtaErrorPaymentsCount;
            if (count == 0)
            {
                response.Result.ResultCode = 98;
                response.Result.ResultDescription = "No payment accepted, no error reported! Call the hotline of your bank.";
                return response;
            }

            // Correction stays off unless an error payment below names an execution date;
            // FileStatus is read again from the same node as before.
            response.IsDtaCorrectionEnabled = false;
            response.FileStatus = XmlUtil.GetFirstOrDefaultNodeValue(context.XmlResponse, "FileStatus", string.Empty);
            // The error list is parsed only for file status 2 with at least one error payment.
            // Otherwise ErrPaymList stays unset and correction stays off, so DoUploadTask leaves
            // its loop.
            if (response.FileStatus == "2" && response.DtaStatus.DtaErrorPaymentsCount != 0)
            {
                IEnumerable<XElement> errPaymNodes = XmlUtil.GetNodeList(context.XmlResponse, "ERR_PAYM_LIST", string.Empty);
                if (errPaymNodes != null)
                {
                    response.ErrPaymList = new List<ErrPaym>();
                    foreach (var errPaymNode in errPaymNodes)
                    {
                        ErrPaym errPaym = new ErrPaym();
                        errPaym.PaymPaymentTypeCd = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_PAYMENT_TYPE_CD", string.Empty);
                        errPaym.PaymAccountNo = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_ACCOUNT_NO", string.Empty);
                        errPaym.PaymAmount = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_AMOUNT", string.Empty);
                        errPaym.PaymBeneficiary1 = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_BENEFICIARY1", string.Empty);
                        errPaym.PaymCurrMnemonic = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_CURR_MNEMONIC", string.Empty);
                        errPaym.PaymErrorKeyCd = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_ERROR_KEY_CD", string.Empty);
                        // A single matching entry enables correction for the whole upload; the
                        // ordinal search is case-sensitive.
                        if (!string.IsNullOrEmpty(errPaym.PaymErrorKeyCd) && errPaym.PaymErrorKeyCd.IndexOf("Ausführungsdatum:", StringComparison.Ordinal) != -1)
                        {
                            response.IsDtaCorrectionEnabled = true;
                        }
                        errPaym.PaymExecuteAt = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_EXECUTE_AT", string.Empty);
                        errPaym.PaymExtlRefNr = XmlUtil.GetFirstOrDefaultValue(errPaymNode, "PAYM_EXTL_REF_NR", string.Empty);
                        response.ErrPaymList.Add(errPaym);
                    }
                }
            }

            // Continuing the example above, 10 payments with 8 valid give ResultCode 97 even
            // though the server's ErrorCode was 0. This is the case the retry loop can correct.
            if (response.DtaStatus.DtaPaymentsCount == response.DtaStatus.DtaValidPaymentsCount) return response;

            response.Result.ResultCode = 97;
            response.Result.ResultDescription = "Invalid payments. Check report.";
            return response;
        }

        /// <summary>
        /// Builds the multipart body as fixed form fields, a DebitForm value derived from the
        /// advice code, and the DTA file as a text/plain part named DTAFileName.
        /// </summary>
        private async Task<string> GetHttpMessageTask(FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            // Backslashes become forward slashes because this path is sent as the file name of the
            // upload part.
            string originalPath = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            // DebitForm defaults to 0, and only the advice code's first character is checked. A
            // code starting with J or M gives 2, O gives 3 and E gives 1; K, L, N or any other
            // letter keeps 0.
            string debHeadValue = "0";
            if (!string.IsNullOrEmpty(adviceCode))
            {
                switch (adviceCode[0])
                {
                    case 'K':
                        break;
                    case 'L':
                        break;
                    case 'N':
                        debHeadValue = "0";
                        break;
                    case 'J':
                        debHeadValue = "2";
                        break;
                    case 'O':
                        debHeadValue = "3";
                        break;
                    case 'M':
                        debHeadValue = "2";
                        break;
                    case 'E':
                        debHeadValue = "1";
                        break;
                }
            }

            // The Upload field with its button text is added first, then the setting fields, and
            // the file part last.
            MultipartFormDataContent content = new MultipartFormDataContent(Boundary)
            {
                { new StringContent("Senden"), "Upload" }
            };

            content.Add(new StringContent(isDtaOhne ? "0" : "1"), "SignImmediate");
            content.Add(new StringContent("1"), "Tool");
            content.Add(new StringContent("1"), "DropOnError");
            content.Add(new StringContent(debHeadValue), "DebitForm");
            content.Add(new StringContent("xml"), "output");
            content.Add(new StringContent("sync"), "Mode");
            StreamContent streamContent = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            // The stream part's default content type is removed and replaced, so the file part is
            // sent as text/plain.
            streamContent.Headers.Remove("Content-Type");
            streamContent.Headers.Add("Content-Type", "text/plain");
            content.Add(streamContent, "DTAFileName", originalPath);

            // Decoding with ISO-8859-1 keeps one character per byte, so the file bytes survive
            // being held as a string, logged, corrected and re-encoded on send.
            byte[] bodyBytes = await content.ReadAsByteArrayAsync();
            return Encoding.GetEncoding("ISO-8859-1").GetString(bodyBytes);
        }

        public string TransactionId { get; set; }
    }
}
