/*
 * Uploads a file fetched from the intra service to the configured host as a multipart form post
 * and records the server's answer. ExecuteTask gets the file through FileManager and passes it to
 * UploadTask, which wraps the HTTP work so that exceptions become code -1 plus a fatal log entry.
 * The HTTP work runs in two steps. GetHttpMessageTask serialises the form, including the login's
 * security token and the file bytes, into a Latin-1 string. The string overload of HttpPostTask
 * then posts that string. GetUploadResponse reads the status from a COMFORTLINK comment in the
 * reply. ExecuteTask stores any non-empty reply as an XML file on the batch item and continues
 * only on code 0.
 */
using HttpMethod = XHelper.ServiceContracts.Data.HttpMethod;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.SessionTypes
{
    /// <summary>
    /// Depends on the CyberIbisLoginResult from an earlier login. Its SecurityToken is sent as a
    /// form field and masked in the request log.
    /// </summary>
    public class DtaUploadHandler : ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly FileManager _fileManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly CyberIbisParams _cyberIbisParams;
        private readonly CyberIbisLoginResult _lastLoginResult;
        /// <summary>
        /// Must match the boundary written into the content type in HttpPostTask. The body is built
        /// with this value while the header names it separately, so changing one without the other
        /// leaves the receiver unable to split the parts.
        /// </summary>
        private const string Boundary = "---------------------------0123456789012";

        public DtaUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, CyberIbisParams cyberIbisParams, CyberIbisLoginResult lastLoginResult)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _cyberIbisParams = cyberIbisParams;
            _lastLoginResult = lastLoginResult;
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            // The FileManager shares this handler's platform, logger and log type. It is the only
            // place in this class where the intra service passed in is used.
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var exeResult = new ExeResult();
            // The batch item's file is fetched with the DTA extension. Its bytes, path and
            // original name feed the upload and the response file name.
            var fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Do upload\"", new object[] { logGuid });
            var uploadResponse = await UploadTask(logGuid, fileInfoExt);
            // The result code only chooses which debug message is logged; the response is
            // processed the same way in both cases.
            if (uploadResponse.Result.ResultCode == 0)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Upload is successful\"", new object[] { logGuid });
            }
            else
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Upload failed\"", new object[] { logGuid });
            }

            // Any non-empty reply is kept, also when the upload failed. Results built from an
            // exception in UploadTask set no XmlResponse.
            if (!string.IsNullOrEmpty(uploadResponse.XmlResponse))
            {
                var outboxFileNameExt = await _fileManager.GenerateResponseFileNameTask("SELLAZA", fileInfoExt.ValnerelFileInfo.OriginalName, "xml");
                var added = await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, outboxFileNameExt, uploadResponse.XmlResponse, "AUTO.PTK.SELLAZA", FilePurposeDTO.FileToClient);
                if (!added)
                {
                    await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", new object[] { logGuid });
                    // A failed attach does not change the result code; it only extends the
                    // description.
                    uploadResponse.Result.ResultDescription += $"; Response file is NOT added to {nameof(BatchLogItemDTO)}";
                }
            }

            exeResult.Result.ResultCode = uploadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = uploadResponse.ToString();
            // Unlike the download step, every non-zero code here terminates, including 1 for
            // faulty orders and -1 for an exception.
            exeResult.Status = (uploadResponse.Result.ResultCode == 0 ? ExeStatus.IspContinue : ExeStatus.IspTerminate);
            return exeResult;
        }

        /// <summary>
        /// Wraps serialisation, posting and status parsing. A WebException and any other exception
        /// both become code -1, differing only in the prefix of the description. Both are logged as
        /// fatal after the catch blocks, so the log call can be awaited outside them.
        /// </summary>
        private async Task<UploadResponse> UploadTask(string logGuid, FileInfoExt fileInfoExt)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;
            UploadResponse res;
            try
            {
                UploadContext context = await HttpPostTask(logGuid, fileInfoExt);
                res = GetUploadResponse(logGuid, context);
            }
            catch (WebException ex2)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex2);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in {1}.{2}: Message = \"{3}\"", new object[]
                {
                    logGuid,
                    "DtaUploadHandler",
                    "UploadTask",
                    ex2.Message
                });
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                res = new UploadResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in {1}.{2}: Message = \"{3}\"", new object[]
                {
                    logGuid,
                    "DtaUploadHandler",
                    "UploadTask",
                    ex.Message
                });
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", new object[] { logGuid });
            }

            return res;
        }

        /// <summary>
        /// Copies the reply and the sent body into the result, then derives the code from the
        /// COMFORTLINK STATUS value. The code is 9 when the comment is missing, 99 when the value
        /// is empty or not an integer, and otherwise the value itself.
        /// </summary>
        private UploadResponse GetUploadResponse(string logGuid, UploadContext context)
        {
            var uploadResponse = new UploadResponse();
            uploadResponse.Result = new Result();
            uploadResponse.XmlResponse = context.XmlResponse;
            uploadResponse.Request = context.Request;
            // context.XmlResponse is never null here because HttpPostTask substitutes an empty
            // string for a missing response; an empty reply therefore ends as code 9.
            var startIndex = context.XmlResponse.IndexOf("<!-- COMFORTLINK STATUS=", StringComparison.Ordinal);
            if (startIndex < 0)
            {
                uploadResponse.Result.ResultCode = 9;
                uploadResponse.Result.ResultDescription = "Error: Cannot find tag 'STATUS'.";
            }
            else
            {
                var statusStr = StringUtil.ExtractSubString(context.XmlResponse, "STATUS=", " ", startIndex);
                // Unlike the download parser, an empty value is also rejected here, and with code
                // 99 rather than 9.
                if (string.IsNullOrEmpty(statusStr))
                {
                    uploadResponse.Result.ResultCode = 99;
                    uploadResponse.Result.ResultDescription = "Error: Cannot find tag 'STATUS'.";
                }
                else
                {
                    if (!int.TryParse(statusStr, out var statusCode))
                    {
                        uploadResponse.Result.ResultCode = 99;
                        uploadResponse.Result.ResultDescription = "Unexpected page received! 'STATUS' Not an integer.";
                    }
                    else
                    {
                        // Known codes get a fixed German description and code 0 sets none. For
                        // example, STATUS=128 gives code 128 with the duplicate-delivery text,
                        // while STATUS=42 gives the generic "Fehler Nr. 42" text.
                        uploadResponse.Result.ResultCode = statusCode;
                        switch (statusCode)
                        {
                            case 1:
                                uploadResponse.Result.ResultDescription = "Fehlerhafte Aufträge";
                                break;

                            case 2:
                                uploadResponse.Result.ResultDescription = "Aufträge die zur Freigabe authorisiert werden müssen";
                                break;

                            case 3:
                                uploadResponse.Result.ResultDescription = "Fehlerhafte Aufträge + Freigaben pendent";
                                break;

                            case 4:
                                uploadResponse.Result.ResultDescription = "Zurückgewiesene Aufträge";
                                break;

                            case 5:
                                uploadResponse.Result.ResultDescription = "Fehlerhafte + zurückgewiesene Aufträge";
                                break;

                            case 6:
                                uploadResponse.Result.ResultDescription = "zurückgewiesene Aufträge + pend. Freigaben";
                                break;

                            case 7:
                                uploadResponse.Result.ResultDescription = "Fehlerhafte + zurückgew. Auftäge + pend. Freigaben";
                                break;

                            case 128:
                                uploadResponse.Result.ResultDescription = "Doppeleinlieferungskontrolle";
                                break;

                            case 999:
                                uploadResponse.Result.ResultDescription = "Alle Aufträge abgewiesen";
                                break;

                            case 99999:
                                uploadResponse.Result.ResultDescription = "Allg. Fehler (Code 99999)";
                                break;

                            case 0:
                                break;

                            default:
                                uploadResponse.Result.ResultDescription = $"Error: Fehler Nr. {uploadResponse.Result.ResultCode}. (Fehlertext unbekannt)";
                                break;
                        }
                    }
                }
            }

            return uploadResponse;
        }

        /// <summary>
        /// Builds the body from the file first, then posts it through the string overload, which
        /// returns the body together with the reply.
        /// </summary>
        private async Task<UploadContext> HttpPostTask(string logGuid, FileInfoExt fileInfoExt)
        {
            var httpMessageTask = await GetHttpMessageTask(fileInfoExt);
            return await HttpPostTask(logGuid, httpMessageTask);
        }

        private async Task<string> GetHttpMessageTask(FileInfoExt fileInfoExt)
        {
            // Backslashes become forward slashes, so C:\out\pay.dta is sent as C:/out/pay.dta,
            // both as a field value and as the file name.
            var fileUpload = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            // The initialiser adds two text parts, the path and the security token, before the
            // file content part is appended below.
            var multipartFormDataContent = new MultipartFormDataContent(Boundary)
            {
                { new StringContent(fileUpload), "\"file\"" },
                { new StringContent(_lastLoginResult.SecurityToken), "\"currentToken\"" }
            };
            // Only the two text parts exist at this point, so the loop strips the default
            // text/plain content type from just them.
            foreach (var httpContent in multipartFormDataContent)
            {
                httpContent.Headers.Remove("Content-Type");
            }

            // multipartFormDataContent2 refers to the same form object, so the file part added
            // below ends up in the body that is returned.
            var multipartFormDataContent2 = multipartFormDataContent;
            var content2 = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            // The default content type is replaced by a bare text/plain, and an explicit form-data
            // disposition carries the file name.
            content2.Headers.Remove("Content-Type");
            content2.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"file\"",
                FileName = fileUpload
            };
            content2.Headers.Add("Content-Type", "text/plain");
            multipartFormDataContent2.Add(content2, "\"file\"", fileUpload);
            // The body is read as ISO-8859-1, the request encoding in HttpPostTask, so the file
            // bytes go out unchanged.
            return Encoding.GetEncoding("ISO-8859-1").GetString(await multipartFormDataContent.ReadAsByteArrayAsync());
        }

        /// <summary>
        /// Posts the prepared body with the multipart content type and Latin-1 encoding. It returns
        /// an UploadContext holding both the sent body and the reply.
        /// </summary>
        private async Task<UploadContext> HttpPostTask(string logGuid, string httpBody)
        {
            var context = new UploadContext
            {
                Request = httpBody,
            };
            var url = $"https://{_cyberIbisParams.Url}dtaUpload.jspa";
            var encoding = Encoding.GetEncoding("ISO-8859-1");
            // A null timeout sets no explicit timeout on the request parameters.
            int? timeout = null;
            var contentType = "multipart/form-data;boundary=---------------------------0123456789012";
            var securityToken = _lastLoginResult?.SecurityToken;
            // The security token is replaced by *** before logging, so the logged body does not
            // carry it; the body actually sent is left unchanged.
            var loggedBody = string.IsNullOrEmpty(securityToken) || httpBody == null ? httpBody : httpBody.Replace(securityToken, "***");
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Url = \"{1}\" RequestMessage = \"{2}\"", new object[] { logGuid, url, loggedBody });
            System.Net.ICredentials credentials = null;
            // Proxy credentials are only built when a proxy user name is configured.
            if (!string.IsNullOrEmpty(_cyberIbisParams.HttpProxyUser))
            {
                credentials = new System.Net.NetworkCredential(_cyberIbisParams.HttpProxyUser, _cyberIbisParams.HttpProxyPassword);
            }
            XHttpWebRequestPar xHttpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = url,
                Timeout = timeout,
                UserAgent = _cyberIbisParams.UserAgent,
                ContentType = contentType,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = httpBody,
                ProxyUrl = _cyberIbisParams.HttpProxy,
                ProxyCredentials = credentials,
                Accept = "*/*"
            };
            XHttpWebResponse xHttpWebResponse = await _specificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);
            // A null response becomes an empty string; GetUploadResponse finds no status comment
            // in it and reports code 9.
            string resData = xHttpWebResponse?.XmlData ?? string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", new object[] { logGuid, resData });
            context.XmlResponse = resData;
            return context;
        }

        public bool SetSessionInactive { get; private set; }
    }
}
