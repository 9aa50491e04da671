/*
 * Downloads ESR files from the Alsaria bank endpoint for one contract and saves each non-empty
 * result as a cache file that is then confirmed. ExecuteTask keeps a per-bank, per-contract INI
 * section in which "lastEsrDwnld" holds an alias whose download has not finished, so a later run
 * retries that alias before GetUniqueEsrAlias makes a new one. Every request goes through
 * DownloadTask, which turns exceptions into result code -1. HttpGetDownloadTask posts a form body,
 * and GetDownloadResponse parses the tagged reply into a code, file data and a new session id. The
 * shared login result carries the session id from one request to the next.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.SessionTypes
{
    /// <summary>
    /// Each request reads the session id from the login result, and each successful reply
    /// overwrites it, so every request depends on the reply to the one before it.
    /// </summary>
    public class EsrDownloadHandler : ISessionHandler
    {
        #region Constructor

        public EsrDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, AlsariaParams sellazaParams, SessionTypeDTO sessionType, AlsariaContractDTO contract, BaseLoginResult loginResult, string languageCode)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _sessionType = sessionType;
            _contract = contract;
            _loginResult = loginResult;
            _languageCode = languageCode;
            // The file manager gets the same platform, service, logger and log type, so file
            // writes and confirmations log under the same log type as the downloads.
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        #endregion Constructor
        #region Methods: ISessionHandler Members

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var res = new ExeResult();
            var gotData = false;

            // READ INI
            var iniFilePath = await _fileManager.GetIniFilePath(logGuid, contractDetail, "Alsaria.ini");
            // The section key joins the bank id and the contract number with "|", so each contract
            // of each bank keeps its own pending alias and sequence counter in the INI file.
            var section = string.Format("{0}|{1}", _sellazaParams.BankId, contractDetail.Number);
            // "-" marks that nothing is pending; any other value is an alias from an earlier run
            // whose download did not complete.
            var lastSno = _specificPlatform.ConfigManager.GetProfileValue(section, "lastEsrDwnld", "-", iniFilePath);

            if (lastSno != "-")
            {
                // isRetry true selects the ESRGETFILE request, which fetches the file stored under
                // the given alias.
                var response = await DownloadTask(logGuid, true, false, lastSno);
                if (response.Result.ResultCode == 0 && !string.IsNullOrWhiteSpace(response.Data))
                {
                    var fileInfo = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.GetEsrCache);
                    var written = await _fileManager.AppendLineTask(fileInfo.FullFilePath, response.Data);
                    // If the write fails, the job stops with code 9 and IspTerminate before the
                    // marker is cleared, so the alias stays pending for the next run.
                    if (!written)
                    {
                        res.Result.ResultCode = 9;
                        res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, fileInfo.FullFilePath);
                        res.Status = ExeStatus.IspTerminate;
                        return res;
                    }

                    var confirmRes = await _fileManager.ConfirmReceivedFile(logGuid, fileInfo);
                    if (!string.IsNullOrEmpty(confirmRes.ResultDescription))
                    {
                        res.Result.ResultDescription = res.Result.ResultDescription + "; " + confirmRes.ResultDescription;
                    }
                    // The marker is cleared only after the file is written and confirmed, so a
                    // failure anywhere above leaves the alias to be retried.
                    _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrDwnld", "-", iniFilePath);
                    gotData = true;

                }
                else if (response.Result.ResultCode == 1006)
                {
                    // Code 1006 for a pending alias is treated as success and the marker is
                    // cleared, so the handler moves on to a new alias instead of failing on every
                    // run.
                    response.Result.ResultCode = 0;
                    _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrDwnld", "-", iniFilePath);
                }

                res.Result.ResultCode = response.Result.ResultCode;
                res.Result.ResultDescription = response.Result.ResultDescription;
                // A failed retry returns here with the server's code and message and requests no
                // new alias; the marker stays set, so the same alias is tried again on the next
                // run.
                if (response.Result.ResultCode != 0)
                {
                    return res;
                }
            }

            // ESR
            var esrFilename = GetUniqueEsrAlias(iniFilePath, contractDetail);
            // The new alias is stored as pending before the download, so a failed request or write
            // leads the next run to retry this alias rather than make another.
            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrDwnld", esrFilename, iniFilePath);

            var response1 = await DownloadTask(logGuid, true, false, esrFilename);
            if (response1.Result.ResultCode == 0 && !string.IsNullOrWhiteSpace(response1.Data))
            {
                var fileInfo = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.GetEsrCache);
                var written = await _fileManager.AppendLineTask(fileInfo.FullFilePath, response1.Data);
                if (!written)
                {
                    res.Result.ResultCode = 9;
                    res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, fileInfo.FullFilePath);
                    res.Status = ExeStatus.IspTerminate;
                    return res;
                }

                var confirmRes = await _fileManager.ConfirmReceivedFile(logGuid, fileInfo);
                if (!string.IsNullOrEmpty(confirmRes.ResultDescription))
                {
                    res.Result.ResultDescription = res.Result.ResultDescription + "; " + confirmRes.ResultDescription;
                }
                _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrDwnld", "-", iniFilePath);
                gotData = true;
            }

            res.Result.ResultCode = response1.Result.ResultCode;
            res.Result.ResultDescription = response1.Result.ResultDescription;
            // A non-zero code terminates the job, and a zero code means success.
            res.Status = response1.Result.ResultCode != 0 ? ExeStatus.IspTerminate : ExeStatus.Success;
            // If neither download returned data, the result becomes -1 "No data" with IspContinue.
            // If only the retry returned data, gotData is true and the result stays Success.
            if (response1.Result.ResultCode == 0 && !gotData)
            {
                res.Result.ResultDescription = "No data";
                res.Result.ResultCode = -1;
                res.Status = ExeStatus.IspContinue;
            }

            return res;
        }

        /// <summary>
        /// Builds the alias "stamp.NNN", where the stamp is the local time as a two-digit year,
        /// month, day and hour, and NNN counts up within that hour. Example: if the stored
        /// lastEsrId equals the current stamp and lastEsrNr is "004", sno becomes 5 and the alias
        /// ends in ".005". In a new hour sno is 0, giving ".000". Both values are written back, so
        /// the next call in the same hour gets the next number.
        /// </summary>
        private string GetUniqueEsrAlias(string iniFilePath, ContractDetailDTO contractDetail)
        {
            // READ INI
            var section = string.Format("{0}|{1}", _sellazaParams.BankId, contractDetail.Number);

            var currentTime = DateTime.Now.ToString("yyMMddHH");
            var sno = 0;
            var snoLastTime = _specificPlatform.ConfigManager.GetProfileValue(section, "lastEsrId", "", iniFilePath);
            if (snoLastTime == currentTime)
            {
                snoLastTime = _specificPlatform.ConfigManager.GetProfileValue(section, "lastEsrNr", "0", iniFilePath);
                // int.Parse throws if the stored lastEsrNr is not an integer. This call runs
                // outside DownloadTask's catch, so the exception leaves ExecuteTask.
                sno = int.Parse(snoLastTime) + 1;
            }

            // D3 pads the number to three digits. Past 999 it just gets wider, so 1000 is written
            // as "1000".
            var lastEsrNr = string.Format("{0:D3}", sno);
            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrId", currentTime, iniFilePath);
            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastEsrNr", lastEsrNr, iniFilePath);

            var esrAlias = string.Format("{0}.{1:D3}", currentTime, sno);
            return esrAlias;
        }

        #endregion Methods: ISessionHandler Members
        #region Methods

        /// <summary>
        /// Wraps the HTTP exchange so that callers always get a CommResponse. Exceptions become
        /// ResultCode -1 with the message, and they are logged as fatal.
        /// </summary>
        protected async Task<CommResponse> DownloadTask(string logGuid, bool isRetry, bool withOld, string esrFilename)
        {
            var capturedException = default(System.Runtime.ExceptionServices.ExceptionDispatchInfo);
            CommResponse res;
            try
            {
                res = await HttpGetDownloadTask(logGuid, isRetry, withOld, esrFilename);
            }
            catch (Exception exp)
            {
                // Capturing the exception keeps it, with its stack trace, so it can be logged
                // after the catch block has finished.
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exp);
                res = new CommResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = string.Format("LogGuid = \"{0}\" Exception in EsrDownloadHandler.DownloadTask: Message = \"{1}\"", logGuid, exp.Message)
                    }
                };
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in BesrDownloadHandler.DownloadTask: ", logGuid);
            }

            return res;
        }

        private async Task<CommResponse> HttpGetDownloadTask(string logGuid, bool isRetry, bool withOld, string esrFilename)
        {
            var composedUrl = string.Format("https://{0}{1}", _sellazaParams.BaseUrl, _sellazaParams.Url);

            string httpBody;
            if (isRetry)
            {
                // ESRGETFILE sends only the alias. VTX_SID carries the current session id, which
                // the previous successful reply set.
                httpBody = string.Format("FUNCTION=ESRGETFILE&BANK={0}&LANGUAGE={1}&VTX_SID={2}&ALIAS={3}", _sellazaParams.BankName, _languageCode, _loginResult.SessionId, esrFilename);
            }
            else
            {
                // "on" turns WITH_OLD on, and an empty value leaves it off.
                var withOldOn = withOld ? "on" : "";
                // ESRGET sends VON_DAT, BIS_DAT and KONTO empty, together with the alias.
                httpBody = string.Format("FUNCTION=ESRGET&BANK={0}&LANGUAGE={1}&VTX_SID={2}&VON_DAT=&BIS_DAT=&ALIAS={3}&KONTO=&WITH_OLD={4}", _sellazaParams.BankName, _languageCode, _loginResult.SessionId, esrFilename, withOldOn);
            }

            // The same ISO-8859-1 (Latin-1) encoding is used for the request body and for reading
            // the response.
            var encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");

            // LOG
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\", HttpBody = \"{2}\"", logGuid, composedUrl, httpBody);

            // GetResponseByBinary
            ICredentials proxyCredentials = null;
            // Proxy credentials are built only when a proxy user is set. Otherwise null
            // credentials go along with the proxy URL.
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                proxyCredentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }
            var httpPar = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                Url = composedUrl,
                Accept = "*/*",
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                UserAgent = _sellazaParams.UserAgent
            };

            var httpPostResponse = await _specificPlatform.HttpWebRequest.Post(httpPar);

            // A null response becomes an empty string, which GetDownloadResponse reports as code 9
            // because no STATUS can be found in it.
            var resData = (httpPostResponse == null) ? String.Empty : httpPostResponse.XmlData;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);

            return await GetDownloadResponse(logGuid, resData);
        }

        private async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes)
        {
            var res = new CommResponse
            {
                Result = new Result
                {
                    ResultCode = 0,
                    ResultDescription = null
                }
            };

            // Only the first STATUS, ERR_MSG, FILE and SID elements, searched from offset 0, are
            // read from the reply.
            var status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>", 0);
            if (String.IsNullOrWhiteSpace(status))
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Unexpected page received. (ALSARIA::GetKtoOverview)";
                return res;
            }

            // The status must be exactly five characters long. Any other length gives code 9 with
            // the status quoted in the description.
            if (status.Length != 5)
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }

            var statusCode = 0;
            // The first character is dropped and the remaining four are parsed. For example, a
            // status ending in "1006" yields 1006, which ExecuteTask treats as a finished alias.
            // If those four characters do not parse, the result is code 9.
            if (!int.TryParse(status.Substring(1), out statusCode))
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }

            var errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>", 0);
            var fileData = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>", 0);
            var sid = StringUtil.ExtractSubString(xmlRes, "<SID>", "</SID>", 0);

            res.Result.ResultCode = statusCode;
            // On success the FILE content becomes Data, and SID replaces the session id in the
            // shared login result for the next request. On an error code, ERR_MSG becomes the
            // description and the session id is kept.
            if (statusCode == 0)
            {
                res.Data = fileData;
                _loginResult.SessionId = sid;
            }
            else
            {
                res.Result.ResultDescription = errMsg;
            }

            return res;
        }

        public bool SetSessionInactive { get; private set; }

        #endregion Methods
        #region Fields

        private IHelperManager _specificPlatform;
        private IValnerelIntraService _valnerelIntraService;
        private IValnerelLogManager _valnerelLogger;
        private LogType _logType;
        private AlsariaParams _sellazaParams;
        private SessionTypeDTO _sessionType;
        private AlsariaContractDTO _contract;
        /// <summary>
        /// Shared with the login step: SessionId is read for each request body and replaced after
        /// each successful reply.
        /// </summary>
        private BaseLoginResult _loginResult;
        /// <summary>
        /// Sent as LANGUAGE in every request body.
        /// </summary>
        private readonly string _languageCode;
        private FileManager _fileManager;

        #endregion Fields
    }
}
