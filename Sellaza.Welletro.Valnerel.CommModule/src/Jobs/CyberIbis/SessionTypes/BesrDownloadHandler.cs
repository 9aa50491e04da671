/*
 * Downloads a data file over HTTPS from the configured host and stores it as a file for the
 * client. ExecuteTask calls DownloadTask. DownloadTask wraps HttpGetDownloadTask so that any
 * exception becomes result code -1 and is logged as fatal. HttpGetDownloadTask builds a query
 * dated today, sends it through the platform HTTP helper and passes the body to
 * GetDownloadResponse. GetDownloadResponse decides success either from the body's first character
 * or from a status code embedded in an HTML comment. Back in ExecuteTask, code 0 leads to creating
 * the target file, writing the data and confirming receipt through FileManager; any other code
 * ends the step with a status chosen from that code.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.SessionTypes
{
    #pragma warning disable S2930
    #pragma warning disable S4529
    #pragma warning disable S4586
    /// <summary>
    /// All of the handler's work is driven by ExecuteTask; the constructor only stores the session
    /// settings and builds the FileManager.
    /// </summary>
    internal class BesrDownloadHandler : ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        /// <summary>
        /// Supplies the host part of the URL, the proxy address, the proxy credentials and the user
        /// agent for each request.
        /// </summary>
        private readonly CyberIbisParams _sellazaParams;
        private readonly SessionTypeDTO _sessionType;
        private readonly CyberIbisContractDTO _contract;
        private readonly string _token;
        /// <summary>
        /// Built in the constructor from the same platform, service, logger and log type.
        /// ExecuteTask uses it to create, write and confirm the downloaded file.
        /// </summary>
        private FileManager _fileManager;

        public BesrDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, CyberIbisParams sellazaParams, SessionTypeDTO sessionType, CyberIbisContractDTO contract, string token)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _sessionType = sessionType;
            _contract = contract;
            _token = token;
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var exeResult = new ExeResult();
            // DownloadTask catches exceptions itself, so a failed request arrives here as a result
            // with code -1, not as a thrown exception.
            var downloadResponse = await DownloadTask(logGuid);
            // Covers both a null response and a response without a Result; either case is reported
            // as code 99 with a fatal status.
            if (downloadResponse == null || downloadResponse.Result == null)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"DownloadResponse is NULL in {nameof(BesrDownloadHandler)}.{nameof(ExecuteTask)}\"";
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
            // Non-zero codes stop before any file is written. Code 1 (no data available) lets the
            // job continue. Every other code terminates it, for example 2 for data already
            // downloaded or -1 for an exception.
            if (downloadResponse.Result.ResultCode != 0)
            {
                exeResult.Status = (downloadResponse.Result.ResultCode == 1 ? ExeStatus.IspContinue : ExeStatus.IspTerminate);
                return exeResult;
            }

            // The file is only created after the server reported code 0, so no file is created for
            // a failed download.
            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.FileToClient);
            var written = await _fileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data);
            if (!written)
            {
                exeResult.Result.ResultCode = 1097;
                exeResult.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Cannot write in FullFilePath = \"{file4DownloadedContent.FullFilePath}\"";
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }

            // Confirmation runs only after a successful write. Its description, when present, is
            // appended after a "; " separator, and the step continues whatever that description
            // says.
            var statusResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
            if (!string.IsNullOrEmpty(statusResult.ResultDescription))
            {
                exeResult.Result.ResultDescription += $"; {statusResult.ResultDescription}";
            }
            exeResult.Status = ExeStatus.IspContinue;
            return exeResult;
        }

        protected async Task<CommResponse> DownloadTask(string logGuid)
        {
            // The exception is captured here and logged after the catch block, so the awaited
            // fatal log call runs outside the catch.
            ExceptionDispatchInfo capturedException = null;
            
            CommResponse res;
            try
            {
                res = await HttpGetDownloadTask(logGuid);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new CommResponse();
                res.Result = new Result();
                // -1 marks a local failure, distinct from any status the server reports.
                // ExecuteTask treats it like every other code that is neither 0 nor 1 and
                // terminates.
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Exception in {nameof(BesrDownloadHandler)}.{nameof(DownloadTask)}: Message = \"{ex.Message}\"";
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in BesrDownloadHandler.DownloadTask: ", new object[] { logGuid });
            }

            return res;
        }

        private async Task<CommResponse> HttpGetDownloadTask(string logGuid)
        {
            // _sellazaParams.Url is placed directly between the scheme and the page name, so it
            // has to carry its own trailing slash.
            var url = $"https://{_sellazaParams.Url}besrDownload.download.jspa";
            // The query fixes accountAndBCN and type and sets the until-date to the current local
            // date. D2 pads day and month to two digits (month 3 becomes "03"), and D4 pads the
            // year to four digits.
            var requestString = $"{url}" +
                                $"?accountAndBCN={"all@all"}" +
                                $"&{"type=original"}" +
                                $"&{"originalUntilDateDay=" + $"{DateTime.Now.Day,2:D2}"}" +
                                $"&{"originalUntilDateMonth=" + $"{DateTime.Now.Month,2:D2}"}" +
                                $"&{"originalUntilDateYear=" + $"{DateTime.Now.Year,2:D4}"}";
            // The same Latin-1 encoding is used both to encode the request and to decode the
            // response.
            var encoding = Encoding.GetEncoding("ISO-8859-1");

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", new object[] { logGuid, requestString });
            // Proxy credentials are attached only when a proxy user name is configured; with an
            // empty user name they stay null.
            System.Net.ICredentials credentials = null;
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                credentials = new System.Net.NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            XHelper.ServiceContracts.Data.XHttpWebRequestPar xHttpWebRequestPar = new XHelper.ServiceContracts.Data.XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.Get,
                Url = requestString,
                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = credentials,
                UserAgent = _sellazaParams.UserAgent
            };
            XHelper.ServiceContracts.Data.XHttpWebResponse xHttpWebResponse = await _specificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);
            // A null response is treated as an empty body, so GetDownloadResponse always receives
            // a non-null string.
            string resData = xHttpWebResponse?.XmlData ?? string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", new object[] { logGuid, resData });
            return await GetDownloadResponse(logGuid, resData);
        }
        
        /// <summary>
        /// Turns the raw body into a CommResponse. A body starting with '0' is the data itself,
        /// with code 0. Otherwise the code comes from the STATUS value in a COMFORTLINK comment: 9
        /// for a missing comment or value, 99 for a non-numeric value, and the number itself in all
        /// other cases.
        /// </summary>
        private async Task<CommResponse> GetDownloadResponse(string logGuid, string resData)
        {
            var downloadResponse = new CommResponse
            {
                Result = new Result
                {
                    ResultCode = 0,
                    ResultDescription = null
                }
            };

            // Only the first character is checked; the whole body, including that leading '0',
            // becomes Data.
            if (resData[0] == '0')
            {
                downloadResponse.Data = resData;
            }
            else
            {
                var startIndex = resData.IndexOf("<!-- COMFORTLINK STATUS=", StringComparison.Ordinal);
                if (startIndex < 0)
                {
                    downloadResponse.Result.ResultCode = 9;
                    downloadResponse.Result.ResultDescription = "Error: Unexpected page received.";
                }
                else
                {
                    // A null result from the extraction is reported as code 9, the same code as a
                    // missing comment.
                    var statusStr = StringUtil.ExtractSubString(resData, "STATUS=", " ", startIndex);
                    if (statusStr == null)
                    {
                        downloadResponse.Result.ResultCode = 9;
                        downloadResponse.Result.ResultDescription = "Error: Cannot find tag \'STATUS\'.";
                    }
                    else
                    {
                        int status;
                        if (!int.TryParse(statusStr, out status))
                        {
                            downloadResponse.Result.ResultCode = 99;
                            downloadResponse.Result.ResultDescription = "Unexpected page received! \'STATUS\' Not an integer.";
                        }
                        else
                        {
                            // The parsed number becomes the result code even when it is unknown.
                            // For example, STATUS=17 yields code 17 with the generic "Fehler Nr.
                            // 17" text, which ExecuteTask then treats as terminating.
                            downloadResponse.Result.ResultCode = status;
                            switch (status)
                            {
                                // A status of 0 read from the comment keeps code 0 but sets no
                                // Data, unlike the branch for a body starting with '0'.
                                case 0:
                                    break;

                                case 1:
                                    downloadResponse.Result.ResultDescription = "No Data Available";
                                    break;

                                case 2:
                                    downloadResponse.Result.ResultDescription = "Existing data already downloaded.";
                                    break;

                                case 99999:
                                    downloadResponse.Result.ResultDescription = "Error: Allgemeiner fataler Fehler.";
                                    break;

                                default:
                                    downloadResponse.Result.ResultDescription = $"Error: Fehler Nr. {downloadResponse.Result.ResultCode}. (Fehlertext unbekannt)";
                                    break;
                            }
                        }
                    }
                }
            }

            return downloadResponse;
        }

        public bool SetSessionInactive { get; private set; }
    }
    #pragma warning restore S2930
    #pragma warning restore S4529
    #pragma warning restore S4586
}
