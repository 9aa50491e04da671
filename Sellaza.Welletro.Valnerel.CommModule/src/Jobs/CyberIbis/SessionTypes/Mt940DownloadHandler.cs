/*
 * Downloads MT940 statement data from the bank's web interface and stores it as a received file.
 * ExecuteTask calls DownloadTask, which wraps HttpGetDownloadTask so that an exception becomes
 * result code -1. The raw page is then classified by GetDownloadResponse, either as statement data
 * or as a status comment holding the bank's code. Only on code 0 does ExecuteTask create a file
 * through the FileManager, append the data and confirm the file. Code 1 continues without a file,
 * other codes stop with an error status, and a failed write terminates the session.
 */
using System;
using System.Net;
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
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis.SessionTypes
{
    internal class Mt940DownloadHandler : ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly CyberIbisParams _sellazaParams;
        private readonly SessionTypeDTO _sessionType;
        private readonly CyberIbisContractDTO _contract;
        private readonly string _token;
        /// <summary>
        /// Built in the constructor from the same platform, service, logger and log type, and used
        /// for every file operation in ExecuteTask.
        /// </summary>
        private FileManager _fileManager;

        public Mt940DownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, CyberIbisParams sellazaParams, SessionTypeDTO sessionType, CyberIbisContractDTO contract, string token)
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

        /// <summary>
        /// Status outcomes: no response gives 99 with IspFatalError, code 1 gives IspContinue, any
        /// other non-zero code gives IspError, a failed append gives 1097 with IspTerminate, and
        /// everything else gives IspContinue.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var res = new ExeResult();

            var downloadResponse = await DownloadTask(logGuid).ConfigureAwait(false);
            if (downloadResponse == null || downloadResponse.Result == null)
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Message = \"DownloadResponse is NULL in Mt940DownloadHandler.ExecuteTask\"", logGuid);
                res.Status = ExeStatus.IspFatalError;

                return res;
            }

            // The bank's code and description are copied before branching, so code 1 continues
            // with "No Data Available" as its description and code 2 stops as IspError with its
            // own text.
            res.Result.ResultCode = downloadResponse.Result.ResultCode;
            res.Result.ResultDescription = downloadResponse.Result.ResultDescription;

            if (downloadResponse.Result.ResultCode != 0)
            {
                res.Status = downloadResponse.Result.ResultCode == 1 ? ExeStatus.IspContinue : ExeStatus.IspError;

                return res;
            }

            // Reached only for code 0, where Data holds the whole page text that
            // GetDownloadResponse recognized as statement data.
            CommModuleFileInfo file4DownloadedContent = await _fileManager
                .CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.Message)
                .ConfigureAwait(false);
            bool isAppendOk = await _fileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data)
                .ConfigureAwait(false);
            if (!isAppendOk)
            {
                res.Result.ResultCode = 1097;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, file4DownloadedContent.FullFilePath);
                res.Status = ExeStatus.IspTerminate;

                return res;
            }

            // Runs only after a successful append; a non-empty confirmation description replaces
            // the copied download description with the file path plus that text, while Status
            // below still becomes IspContinue.
            Result confirmResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent)
                .ConfigureAwait(false);

            if (!String.IsNullOrEmpty(confirmResult.ResultDescription))
            {
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, file4DownloadedContent.FullFilePath);
                res.Result.ResultDescription += "; " + confirmResult.ResultDescription;
            }

            res.Status = ExeStatus.IspContinue;

            return res;
        }

        /// <summary>
        /// An exception from the request becomes a CommResponse with code -1 and no Data and is
        /// logged as fatal outside the catch; ExecuteTask then maps -1 to IspError.
        /// </summary>
        protected async Task<CommResponse> DownloadTask(string logGuid)
        {
            ExceptionDispatchInfo capturedException = null;
            CommResponse res;

            try
            {
                res = await HttpGetDownloadTask(logGuid).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                res = new CommResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = String.Format("LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: Message = \"{1}\"", logGuid, ex.Message)
                    }
                };
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger
                    .FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: ", logGuid)
                    .ConfigureAwait(false);
            }

            return res;
        }

        private async Task<CommResponse> HttpGetDownloadTask(string logGuid)
        {
            const string url = "https://{0}mt940Download.download.jspa";
            // The account selector is the constant "all@all"; no contract or account value from
            // the handler goes into the request.
            var requestString = String.Format("{0}?accountAndBCN={1}", String.Format(url, _sellazaParams.Url), "all@all");
            var encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");

            await _valnerelLogger
                .InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, requestString)
                .ConfigureAwait(false);

            // Proxy credentials are built only when a proxy user name is set, the same rule as in
            // the login step.
            ICredentials proxyCredentials = null;
            if (!String.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                proxyCredentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            var request = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = requestString,
                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                UserAgent = _sellazaParams.UserAgent,
            };

            var response = await _specificPlatform.HttpWebRequest.Post(request).ConfigureAwait(false);
            // A missing response object becomes an empty string, which GetDownloadResponse then
            // reports as code 9.
            var resData = response != null ? response.XmlData : string.Empty;

            await _valnerelLogger
                .InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData)
                .ConfigureAwait(false);

            return await GetDownloadResponse(logGuid, resData);
        }

        /// <summary>
        /// Starts from code 0 with no description, so a page recognized as statement data returns
        /// with only Data set.
        /// </summary>
        private async Task<CommResponse> GetDownloadResponse(string logGuid, string resData)
        {
            var response = new CommResponse
            {
                Result = new Result
                {
                    ResultCode = 0,
                    ResultDescription = null
                }
            };

            // Statement data is recognized by a ":20:" tag starting within the first 20
            // characters; for example the tag at index 0 or 5 counts, while the same tag at index
            // 20 or later sends the page to status parsing.
            var data = resData.IndexOf(":20:");
            if ((data >= 0) && (data < 20))
            {
                response.Data = resData;
            }
            else
            {
                var start = resData.IndexOf(@"<!-- COMFORTLINK STATUS=");
                if (start < 0)
                {
                    response.Result.ResultCode = 9;
                    response.Result.ResultDescription = @"Error: Unexpected page received.";
                }
                else
                {
                    var status = StringUtil.ExtractSubString(resData, "STATUS=", " ", start);
                    // Only null counts as missing here; an empty status falls through to TryParse
                    // and yields 99, whereas GetResponse in the login step returns 99 for both
                    // null and empty.
                    if (status == null)
                    {
                        response.Result.ResultCode = 9;
                        response.Result.ResultDescription = @"Error: Cannot find tag 'STATUS'.";
                    }
                    else
                    {
                        int resultCode;
                        if (!int.TryParse(status, out resultCode))
                        {
                            response.Result.ResultCode = 99;
                            response.Result.ResultDescription = String.Format(@"Unexpected page received! 'STATUS' Not an integer.");
                        }
                        else
                        {
                            // The parsed number is kept as the result code whatever its value; for
                            // example "2" gives code 2 with the already-downloaded text, and "7"
                            // gives code 7 with the generic error text.
                            response.Result.ResultCode = resultCode;
                            switch (resultCode)
                            {
                                case 0:
                                    break; // All OK
                                case 1:
                                    response.Result.ResultDescription = @"No Data Available";
                                    break;
                                case 2:
                                    response.Result.ResultDescription = @"Existing data already downloaded.";
                                    break;
                                case 99999:
                                    response.Result.ResultDescription = @"Error: Allgemeiner fataler Fehler.";
                                    break;
                                default:
                                    response.Result.ResultDescription = String.Format(@"Error: Fehler Nr. {0}. (Fehlertext unbekannt)", resultCode);
                                    break;

                            }
                        }
                    }
                }
            }

            return response;
        }

        #region ISessionHandler Members
        public bool SetSessionInactive { get; private set; }
        #endregion
    }
}
