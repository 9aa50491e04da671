/*
 * Uploads a DTA or LSV payment file to the bank's external file interface as a multipart POST.
 * When the bank reports payment errors and allows correction, it retries with a corrected request
 * body. ExecuteTask downloads the file and prepares one holiday calendar, then loops over at most
 * five uploads: the first posts a body built from the file, and each later one posts the text that
 * DtaChecker.DoCorrection produced from the previous attempt's request. Each XML reply's STATUS is
 * parsed into a result code, where 0 means success. Any non-empty reply is attached to the batch
 * log item as a response file. Upload exceptions are logged and turned into negative result codes
 * rather than thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class DtaUploadHandler : ISessionHandler
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly IValnerelLogManager _valnerelLogger;
        protected readonly LogType _logType;
        protected readonly FinnovaParams _finnovaParams;
        /// <summary>
        /// Shares the same logger and log type as this handler; it rewrites value dates inside the
        /// posted request text by character offset.
        /// </summary>
        protected readonly DtaChecker _checker;

        /// <summary>
        /// The same boundary text is written literally in the content type in HttpPostTask, so both
        /// must change together or the bank cannot split the parts.
        /// </summary>
        protected const string Boundary = "---------------------------0123456789012";

        public bool SetSessionInactive { get; private set; }
        public string TransactionId { get; set; }

        /// <summary>
        /// FileManager and DtaChecker are created here from the same logger and log type, so every
        /// step of one session logs to the same place.
        /// </summary>
        public DtaUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _finnovaParams = finnovaParams;

            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _finnovaParams = finnovaParams;
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _checker = new DtaChecker(_valnerelLogger, logType);
        }

        public virtual async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // GetAdviceText reads the first character, so an empty advice code throws here even
            // though GetHttpMessageTask tolerates one.
            string adviceCode = BatchLogUtil.GetAdviceTypeCodeStr(batchLogItem);
            string adviceText = GetAdviceText(adviceCode);
            await _valnerelLogger.DebugTask(_logType, string.Format("| Bel.Annz.Type: '{0}' ({1})\r\n", adviceCode, adviceText));
            ExeResult exeResult = new ExeResult();
            int nRetry = 0;

            // True only for BulkPaymInlCollReq sessions; the flag is passed only to the first,
            // file-based upload.
            bool isDtaOhne = batchLogItem.Type == SessionTypeDTO.BulkPaymInlCollReq;// 01.06.2017
            string request = string.Empty;
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            // The calendar is created and prepared once, before the loop. Dates that DoCorrection
            // marks as holidays therefore accumulate across retries, and later corrections avoid
            // them too.
            HolidayCalendar calendar = new HolidayCalendar(_valnerelLogger, _logType);
            calendar.PrepareList();
            UploadResponse uploadResponse;
            // nRetry runs from 0 to 4, so there are at most five posts. After the fifth failure
            // nRetry reaches 5 and the loop ends with that failure's result.
            do
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Do upload\"", logGuid);
                // Only the first attempt builds the multipart body from the file. Later attempts
                // post the corrected text as it stands, so the boundary and headers inside it must
                // survive the correction unchanged.
                if (nRetry == 0)
                {
                    uploadResponse = await UploadTask(logGuid, fileInfoExt, isDtaOhne, adviceCode);
                }
                else
                {
                    uploadResponse = await UploadTask(logGuid, request);
                }

                // A result code of zero, parsed from the STATUS tag, is the only success; every
                // other code, including the 99 and negative codes made locally, continues the
                // loop.
                if (uploadResponse.Result.ResultCode == 0)
                {
                    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Upload is successful - out of the loop\"", logGuid);
                    break;
                }

                // Without correction enabled on the reply, a failure is final and no corrected
                // body is built.
                if (!uploadResponse.IsDtaCorrectionEnabled)
                {
                    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" \"IsCorrectDtaEnabled = \"{1}\" Message = \"Out of the loop\"", logGuid, uploadResponse.IsDtaCorrectionEnabled);
                    break;
                }

                // The correction works on the exact text posted in this attempt, carried back as
                // Request, so corrections from earlier rounds stay in place and new ones are
                // added.
                request = await _checker.DoCorrection(calendar, uploadResponse.Request, uploadResponse.ErrPaymList);

                nRetry++;
            } while (uploadResponse.Result.ResultCode != 0 && nRetry < 5);

            // The reply is stored only when its text is non-empty. A failure to attach it changes
            // only the description, not the result code.
            if (!string.IsNullOrEmpty(uploadResponse.XmlResponse))
            {
                string responseFileName = await _fileManager.GenerateResponseFileNameTask("SELLAZA", fileInfoExt.ValnerelFileInfo.OriginalName, "xml");
                if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, responseFileName, uploadResponse.XmlResponse, "AUTO.PTK.SELLAZA", FilePurposeDTO.Response))
                {
                    await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
                    uploadResponse.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
                }
            }

            // Completed only for code 0; the description comes from the whole reply object, not
            // just the bank's error message.
            exeResult.Result.ResultCode = uploadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = uploadResponse.ToString();
            exeResult.Status = uploadResponse.Result.ResultCode == 0 ? ExeStatus.Completed : ExeStatus.Failed;

            return exeResult;
        }

        /// <summary>
        /// Retry upload of an already-built body. Any exception becomes result code -100, which
        /// distinguishes a failed retry from a failed first upload (-1). The exception is logged as
        /// fatal after the try block and is not rethrown.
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
            catch (WebException ex1)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex1);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -100;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in DtaUploadHandler.UploadTask: Message = \"{1}\"", logGuid, ex1.Message);
            }
            catch (Exception ex2)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex2);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -100;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: Message = \"{1}\"", logGuid, ex2.Message);
            }

            if (!(capturedException == null) && !(capturedException.SourceException == null))
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// First upload, built from the file. Any exception becomes result code -1, and it is
        /// logged as fatal but not rethrown.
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
            catch (WebException ex1)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex1);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in DtaUploadHandler.UploadTask: Message = \"{1}\"", logGuid, ex1.Message);
            }
            catch (Exception ex2)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex2);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: Message = \"{1}\"", logGuid, ex2.Message);
            }

            if (!(capturedException == null) && !(capturedException.SourceException == null))
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Drops the first character of the STATUS text and parses the rest as the result code; for
        /// example, a status of "E17" yields code 17. A missing, one-character or non-numeric
        /// STATUS yields 99. The request text is copied onto the reply so that the correction step
        /// can edit exactly what was sent.
        /// </summary>
        private UploadResponse GetUploadResponse(string logGuid, UploadContext context)
        {
            UploadResponse uploadResponse = new UploadResponse();
            uploadResponse.Result = new Result();
            uploadResponse.XmlResponse = context.XmlResponse;
            uploadResponse.Request = context.Request;

            string status = StringUtil.ExtractSubString(context.XmlResponse, "<STATUS>", "</STATUS>", 0);
            string errMsg = StringUtil.ExtractSubString(context.XmlResponse, "<ERR_MSG>", "</ERR_MSG>", 0);
            string errorCode = string.IsNullOrEmpty(status) ? string.Empty : status.Substring(1);

            if (string.IsNullOrEmpty(errorCode))
            {
                uploadResponse.Result.ResultCode = 99;
                uploadResponse.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Unexpected page received! <ErrorCode>", logGuid);
                return uploadResponse;
            }

            int errorCodeInt;
            if (!int.TryParse(errorCode, out errorCodeInt))
            {
                uploadResponse.Result.ResultCode = 99;
                uploadResponse.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Unexpected page received! <ErrorCode> Not an integer.", logGuid);
                return uploadResponse;
            }

            uploadResponse.Result.ResultCode = errorCodeInt;
            uploadResponse.Result.ResultDescription = errMsg;

            return uploadResponse;
        }

        private async Task<UploadContext> HttpPostTask(string logGuid, FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            string httpBody = await GetHttpMessageTask(fileInfoExt, isDtaOhne, adviceCode);

            return await HttpPostTask(logGuid, httpBody);
        }

        /// <summary>
        /// Builds the whole multipart body in memory and returns it as text, so the same string can
        /// be logged, posted and later corrected. The advice code's first letter maps to AVISCD as
        /// follows: N gives 0, J and M give 2, O gives 3, and E gives 1. An empty or unknown code
        /// leaves "0".
        /// </summary>
        protected virtual async Task<string> GetHttpMessageTask(FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            string fileName = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            string avisCode = "0";
            string alias = GetFileAlias(fileInfoExt.ValnerelFileInfo.ValnerelFilename);

            if (!string.IsNullOrEmpty(adviceCode))
            {
                switch (adviceCode[0])
                {
                    case 'N':
                        avisCode = "0";
                        break;
                    case 'J':
                        avisCode = "2";
                        break;
                    case 'O':
                        avisCode = "3";
                        break;
                    case 'M':
                        avisCode = "2";
                        break;
                    case 'E':
                        avisCode = "1";
                        break;
                }
            }

            MultipartFormDataContent content = null;
            // LSV files go out as LSVSEND without alias, advice or verbose fields; every other
            // format goes out as DTASEND with them.
            if (fileInfoExt.ValnerelFileInfo.Format == "LSV")
            {
                content = new MultipartFormDataContent(Boundary)
                {
                    { new StringContent("LSVSEND"), "\"FUNCTION\"" },
                    { new StringContent(_finnovaParams.BankShortName), "\"BANK\"" },
                    { new StringContent("german"), "\"LANGUAGE\"" },
                    { new StringContent("1"), "\"CHECKDUPLICATE\"" },
                };
            }
            else
            {
                content = new MultipartFormDataContent(Boundary)
                {
                    { new StringContent("DTASEND"), "\"FUNCTION\"" },
                    { new StringContent(_finnovaParams.BankShortName), "\"BANK\"" },
                    { new StringContent("german"), "\"LANGUAGE\"" },
                    { new StringContent(alias), "\"ALIAS\"" },
                    { new StringContent(avisCode), "\"AVISCD\"" },
                    { new StringContent("1"), "\"VERBOSE\"" },
                    { new StringContent("1"), "\"CHECKDUPLICATE\"" }
                };
            }

            // The file bytes form a separate octet-stream part whose Content-Disposition is set by
            // hand, with a quoted field name and the original path as file name.
            MemoryStream stream = new MemoryStream(fileInfoExt.ContentBytes);
            StreamContent streamContent = new StreamContent(stream);
            streamContent.Headers.Remove("Content-Type");
            streamContent.Headers.Add("Content-Type", "Application/octet-stream");
            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"FILE\"",
                FileName = "\"" + fileInfoExt.ValnerelFileInfo.OriginalPath + "\""
            };
            content.Add(streamContent, "\"FILE\"", fileName);

            // ISO-8859-15 maps each byte to exactly one character, so HttpPostTask can encode this
            // string back into the same bytes. DtaChecker's offsets are positions in this same
            // text.
            return System.Text.Encoding.GetEncoding("ISO-8859-15").GetString(await content.ReadAsByteArrayAsync());
        }
        /// <summary>
        /// Replaces backslashes, dots and colons with '-'. Names longer than 12 characters are cut
        /// to their last 12, and a dot is put at index 8. For example, "D:\data\PAYMENTS.DTA"
        /// becomes "D--data-PAYMENTS-DTA", its last 12 characters are "PAYMENTS-DTA", and that
        /// becomes "PAYMENTS.DTA". Names of 12 characters or fewer are kept as replaced.
        /// </summary>
        protected virtual string GetFileAlias(string valnerelFilename)
        {
            string alias = valnerelFilename.Replace('\\', '-').Replace('.', '-').Replace(':', '-');
            if (alias.Length > 12)
            {
                alias = alias.Substring(alias.Length - 12);
                char[] aliasChArray = alias.ToCharArray();
                aliasChArray[8] = '.';

                alias = new string(aliasChArray);
            }

            return alias;
        }

        /// <summary>
        /// Posts the body to the bank's extInterface.file path, over https or http as configured,
        /// using ISO-8859-15 both ways. Both the full request and the reply are logged at info
        /// level. The body is kept as context.Request for the correction step.
        /// </summary>
        private async Task<UploadContext> HttpPostTask(string logGuid, string httpBody)
        {
            UploadContext context = new UploadContext();
            context.Request = httpBody;
            string prefix = _finnovaParams.IsHttps ? "https" : "http";
            string url = string.Format("{0}://{1}/ebanking/extInterface.file", prefix, _finnovaParams.Url);
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("ISO-8859-15");
            int? timeout = null;
            // Must carry the same boundary as the Boundary constant.
            string contentType = "multipart/form-data;boundary=---------------------------0123456789012";
            string userAgent = Constants.UserAgent;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Url = \"{1}\" RequestMessage = \"{2}\"", logGuid, url, httpBody);
            XHttpWebRequestPar xHttpWebRequestPar = new XHttpWebRequestPar()
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.POST,
                Url = url,
                Timeout = timeout,
                UserAgent = userAgent,
                ContentType = contentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                //Others
                Message = httpBody,
            };

            XHttpWebResponse res = await _specificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);
            // A null reply becomes empty text, which GetUploadResponse then reports as code 99.
            string resData = res != null ? res.XmlData : string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);
            context.XmlResponse = resData;

            return context;
        }

        /// <summary>
        /// Used only for the debug log. It accepts both the letter codes and the digits 0 to 4, and
        /// anything else gives "unknown type".
        /// </summary>
        private string GetAdviceText(string adviceCode)
        {
            switch (adviceCode[0])
            {
                case 'N':
                    return "no display";
                case 'J':
                    return "summary w/ details";
                case 'O':
                    return "summary w/o details";
                case 'M':
                    return "summary w/ details";
                case 'E':
                    return "individual display";
                case '0':
                    return "automatically";
                case '1':
                    return "summary w/o details";
                case '2':
                    return "summary w/ details";
                case '3':
                    return "individual display";
                case '4':
                    return "no display";
                default:
                    return "unknown type";
            }
        }
    }
}
