/*
 * Fetches bank data by HTTP GET and turns the XML reply into a CommResponse holding a result code
 * and the payload text. DownloadTask is the entry point: HttpGetDownloadTask builds the URL from
 * GetQueryString and the server type, then GetDownloadResponse reads ErrorCode and
 * ErrorDescription and picks out the data by session type. Any exception along this path becomes
 * result code -1. GetReportType feeds two spellings of an MT report type: one goes into the query
 * string, the other is used to strip the report wrapper. Subclasses use the protected FileManager
 * to store what was downloaded.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
	public class Downloader
	{
        /// <summary>
        /// Created in the constructor with the same platform, service, logger and log type, for
        /// subclasses to write and confirm downloaded files.
        /// </summary>
        protected FileManager FileManager;
        protected readonly IHelperManager SpecificPlatform;
        private IValnerelLogManager _valnerelLogger;
        private SellazaEbankingParams _ebankingParams;
        private LogType _logType;

        public Downloader(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, 
            LogType logType, SellazaEbankingParams ebankingParams)
        {
            SpecificPlatform =  specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _ebankingParams = ebankingParams;
            FileManager = new FileManager(specificPlatform, valnerelIntra, valnerelLogger, logType);
        }
        /// <summary>
        /// Always true for this class.
        /// </summary>
        public bool SetSessionInactive => true;

        /// <summary>
        /// Never lets an exception out of the download or parse step. Any exception gives a
        /// response with ResultCode -1 and its message, and the exception is logged as fatal after
        /// the try/catch with the captured original exception.
        /// </summary>
        protected async Task<CommResponse> DownloadTask(string logGuid, SessionTypeDTO sessionType, bool useDownloadParameters, DownloadParameter downloadParameters)
        {
            ExceptionDispatchInfo capturedException = null;
            CommResponse res;
            try
            {
                string xml = await HttpGetDownloadTask(logGuid, sessionType, useDownloadParameters, downloadParameters);
                res = GetDownloadResponse(logGuid, xml, sessionType);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
                res = new CommResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Exception in SellazaFileManager.DownloadTask: Message = \"{e.Message}\"";
            }
            // Only the catch block sets capturedException, so the fatal log is written only when
            // the download or parse threw.
            if (capturedException?.SourceException != null)
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaFileManager.DownloadTask: ", logGuid);
            return res;
        }

        /// <summary>
        /// Turns every line ending into CRLF. All CRLF, CR and LF first become a placeholder, so an
        /// existing CRLF is not doubled. Example: "a\rb\nc\r\nd" becomes "a\r\nb\r\nc\r\nd".
        /// </summary>
        protected string SetCRLF(string content)
        {
            content = content.Replace("\r\n", "<CRLF>");
            content = content.Replace("\r", "<CRLF>");
            content = content.Replace("\n", "<CRLF>");
            content = content.Replace("<CRLF>", "\r\n");
            return content;
        }

        /// <summary>
        /// Checks the reply in a fixed order. A missing ErrorCode gives 99, a non-integer ErrorCode
        /// gives 99, and a non-zero code is returned with ErrorDescription or a fallback text. Only
        /// code 0 goes on to extract data by session type.
        /// </summary>
        private CommResponse GetDownloadResponse(string logGuid, string xml, SessionTypeDTO sessionType)
        {
            CommResponse res = new CommResponse();
            res.Result = new Result();
            string errCodeString = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ErrorCode");
            if (string.IsNullOrEmpty(errCodeString))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Unexpected page received! <ErrorCode>";
                return res;
            }
            int errCode;
            if (!int.TryParse(errCodeString, out errCode))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Unexpected page received! <ErrorCode> Not an integer.";
                return res;
            }
            res.Result.ResultCode = errCode;
            res.Result.ResultDescription = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ErrorDescription");
            if (res.Result.ResultCode != 0)
            {
                if (string.IsNullOrEmpty(res.Result.ResultDescription))
                    res.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"ErrorDescription not found\"";
                return res;
            }
            // With code 0, the session type decides how Data is filled: MT5xx/MT3xx/MT9xx reports
            // are unwrapped, B/C messages and professional documents keep the whole XML or get
            // code 5000, and every other type takes EXPORT_DATA as it is.
            switch (sessionType)
            {
                case SessionTypeDTO.MT515IncomingTransactionList:
                case SessionTypeDTO.MT535CustodyAccountTransactionList:
                case SessionTypeDTO.MT536PortfolioTransactionList:
                case SessionTypeDTO.MT566ConfirmationOfTrade:
                case SessionTypeDTO.MT320LoanNotification:
                case SessionTypeDTO.MT330LoanConfirmation:
                case SessionTypeDTO.MT350LoanReport:
                case SessionTypeDTO.MT590NoteOrder:
                case SessionTypeDTO.MT900ConfirmationOfDebit:
                case SessionTypeDTO.MT910ConfirmationOfCredit:
                case SessionTypeDTO.MT300ConfirmationOfForeignExcange:
                    // EXPORT_DATA holds the report with its tags still entity-encoded (&lt; and
                    // &gt;), so the wrapper tags below are removed as encoded text.
                    string mtResultXml = XmlUtil.GetFirstOrDefaultNodeValue(xml, "EXPORT_DATA");
                    // For every session type in this case GetReportType gives a non-empty spaced
                    // form such as "MT 535", so the else branch below is the one that runs. It
                    // removes the whole REPORT_TYPE element together with its value.
                    GetReportType(sessionType, out string _, out string sellazaReportType);
                    res.Data = mtResultXml;
                    // Here an encoded CR becomes "\r", as in the default branch below.
                    res.Data = res.Data.Replace("&#13;", "\r");
                    res.Data = res.Data.Replace("&lt;REPORT&gt;", "");
                    if (string.IsNullOrEmpty(sellazaReportType))
                    {
                        res.Data = res.Data.Replace("&lt;REPORT_TYPE&gt;", "");
                        res.Data = res.Data.Replace("&lt;/REPORT_TYPE&gt;", "");
                    }
                    else
                    {
                        string tagToReplace = $"&lt;REPORT_TYPE&gt;{sellazaReportType}&lt;/REPORT_TYPE&gt;";
                        res.Data = res.Data.Replace(tagToReplace, "");
                    }
                    res.Data = res.Data.Replace("&lt;REPORT_DATA&gt;", "");
                    res.Data = res.Data.Replace("&lt;/REPORT_DATA&gt;", "");
                    res.Data = res.Data.Replace("&lt;/REPORT&gt;", "");
                    break;
                case SessionTypeDTO.BMessages:
                case SessionTypeDTO.CMessages:
                    // When a message reply has no SHME_SUBJECT, it is marked with code 5000 and
                    // Data stays unset. CommonDownloadHandler reads 5000 as continue with no file.
                    string messageSubject = XmlUtil.GetFirstOrDefaultNodeValue(xml, "SHME_SUBJECT");
                    if (string.IsNullOrEmpty(messageSubject))
                    {
                        res.Result.ResultCode = 5000;
                    }
                    else
                    {
                        // The whole reply XML is kept as Data, not only EXPORT_DATA.
                        res.Data = xml;
                    }
                    break;
                case SessionTypeDTO.ProfessionalDocuments:
                    string parentCategoriesCodes = XmlUtil.GetFirstOrDefaultNodeValue(xml, "PARENT_CATE_CD");
                    if (string.IsNullOrEmpty(parentCategoriesCodes))
                    {
                        res.Result.ResultCode = 5000; // xml doesn't contain parent categories.
                    }
                    else
                    {
                        res.Data = xml;
                    }
                    break;
                default:
                    res.Data = XmlUtil.GetFirstOrDefaultNodeValue(xml, "EXPORT_DATA");
                    res.Data = res.Data.Replace("&#13;", "\r");
                    // ESR data has its line breaks normalised. CR and LF each become '^', a "^^"
                    // pair becomes one CRLF, and a lone '^' also becomes CRLF. Example:
                    // "a\r\nb\rc" becomes "a^^b^c", then "a\r\nb\r\nc".
                    if (sessionType == SessionTypeDTO.ESRParticipantContractType)
                    {
                        res.Data = res.Data.Replace('\r', '^');
                        res.Data = res.Data.Replace('\n', '^');
                        res.Data = res.Data.Replace("^^", "\r\n");
                        res.Data = res.Data.Replace("^", "\r\n");
                    }
                    break;
            }

            // Only for MT940 with bank id 8334 or 769: when the first ":25:" account field has no
            // '/' before its line end, the bank id is put in front of the account. Example:
            // ":25:12345\r\n" becomes ":25:8334/12345\r\n". The same rewrite is applied to every
            // ":25:" in Data.
            if (sessionType == SessionTypeDTO.MT940CustomerAccountStatement)
            {
                if (_ebankingParams.BankId == 8334 || _ebankingParams.BankId == 769)
                {
                    int idxTargetTag = res.Data.IndexOf(":25:", StringComparison.Ordinal);
                    if (idxTargetTag >= 0)
                    {
                        int idxSeparator = res.Data.IndexOf("/", idxTargetTag, StringComparison.Ordinal);
                        int idxCr = res.Data.IndexOf('\r', idxTargetTag);
                        int idxLff = res.Data.IndexOf('\n', idxTargetTag);
                        // When a '/' exists, a missing CR or LF position is replaced by the other
                        // one and the earlier of the two is kept, so idxCr marks the end of the
                        // ":25:" line. If neither is found, idxCr stays -1 and the '/' counts as
                        // on the line.
                        if (idxSeparator >= 0)
                        {
                            if (idxCr < 0)
                                idxCr = idxLff;
                            if (idxLff < 0)
                                idxLff = idxCr;
                            if (idxCr > idxLff)
                                idxCr = idxLff;
                        }
                        // Rewrites when there is no '/' at all, or when the first '/' lies beyond
                        // the end of the ":25:" line and so belongs to a later field.
                        if (idxSeparator < 0 || idxCr >= 0 && idxSeparator > idxCr)
                        {
                            string stringToSet = $":25:{_ebankingParams.BankId}/";
                            // All ":25:" tags are first changed to "§§§§" and then to the prefixed
                            // form. A tag that already has a prefix gets the bank id added as
                            // well.
                            res.Data = res.Data.Replace(":25:", "§§§§");
                            res.Data = res.Data.Replace("§§§§", stringToSet);
                        }
                    }
                }

            }
            return res;
        }

        protected async Task<string> HttpGetDownloadTask(string logGuid, SessionTypeDTO sessionType, bool useDownloadParameters, DownloadParameter downloadParameters)
        {
            string qs = GetQueryString(logGuid, sessionType, useDownloadParameters, downloadParameters);
            string url = string.Empty;
            // Only BC and BC2 give a URL; any other server type leaves url empty. On BC2 the
            // client path sits between host and "/root", and professional documents use "extras"
            // instead of "datatransfer".
            switch (_ebankingParams.ServerType)
            {
                case ServerTypeDTO.BC:
                    // Fqdn is joined to the path with a slash, as in the status URL.
                    url = $"https://{_ebankingParams.Fqdn}/root/datatransfer/{qs}";
                    break;
                case ServerTypeDTO.BC2:
                    url = sessionType == SessionTypeDTO.ProfessionalDocuments ? $"https://{_ebankingParams.Fqdn}{_ebankingParams.ClientPath}/root/extras/{qs}" : $"https://{_ebankingParams.Fqdn}{_ebankingParams.ClientPath}/root/datatransfer/{qs}";
                    break;
            }

            // Proxy credentials are sent only when a proxy user is set.
            var credentials = !string.IsNullOrEmpty(_ebankingParams.HttpProxyUser) ? new System.Net.NetworkCredential(_ebankingParams.HttpProxyUser, _ebankingParams.HttpProxyPassword) : null;
            // ISO-8859-1 is used both to encode the request and to decode the response.
            var encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            int? timeout = null;
            string contentType = string.Empty;
            string userAgent = Constants.UserAgent;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"", 
                logGuid, _ebankingParams.HttpProxy, _ebankingParams.HttpProxyUser, _ebankingParams.UserAgent ?? string.Empty, url);
            
            var xHttpWPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get, Url = url,
                ProxyUrl = _ebankingParams.HttpProxy, ProxyCredentials = credentials, Timeout = timeout,
                UserAgent = userAgent, ContentType = contentType, RequestEncoding = encoding, ResponseEncoding = encoding
            };

            // The request object names HttpMethod.Get even though it is sent through the Post
            // call.
            XHttpWebResponse xHttpWebResponse = await SpecificPlatform.HttpWebRequest.Post(xHttpWPar);
            // A null response is turned into an empty string, so the parser gets text rather than
            // null.
            string resData = xHttpWebResponse != null ? xHttpWebResponse.XmlData : string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);
            return resData;
        }

        /// <summary>
        /// Maps the session type to the path and query of the download request. Any type not listed
        /// throws, and DownloadTask turns that into result code -1.
        /// </summary>
        protected string GetQueryString(string logGuid, SessionTypeDTO sessionType, bool useDownloadParameters, DownloadParameter downloadParameters)
        {
            string res = string.Empty;
            switch (sessionType)
            {
                case SessionTypeDTO.MT940CustomerAccountStatement:
                    string mt940DownloadType = "newMT940";
                    // downloadParameters is read only when useDownloadParameters is true. "old"
                    // and "all" choose other data sets, and any other value keeps "newMT940".
                    // Example: "all" with dates S and E gives
                    // MT940DataType=allMT940&StartDate=S&EndDate=E.
                    if (useDownloadParameters)
                    {
                        if (downloadParameters.TypeValue == "old")
                            mt940DownloadType = "oldMT940";
                        else if (downloadParameters.TypeValue == "all")
                            mt940DownloadType = "allMT940";
                        if (downloadParameters.UseStartEndDate)
                        {
                            string subquery = $"&StartDate={downloadParameters.StartDate}&EndDate={downloadParameters.EndDate}";
                            mt940DownloadType += subquery;
                        }
                    }
                    res = $"mt940download?MT940AccountNumber=all&MT940DataType={mt940DownloadType}&Download=Abholen&output=xml";
                    break;

                case SessionTypeDTO.ESRParticipantContractType:
                    // ESR reads downloadParameters.TypeValue whatever useDownloadParameters says,
                    // so this branch needs a non-null parameter object. An empty TypeValue means
                    // "newESR", and dates are added only when a TypeValue is given.
                    string esrDownloadType = string.IsNullOrEmpty(downloadParameters.TypeValue) ? "newESR" : downloadParameters.TypeValue;
                    res = $"esrdownload?ESRAccountNumber=all&ESRDataType={esrDownloadType}&Download=Abholen&output=xml";
                    if (!string.IsNullOrEmpty(downloadParameters.TypeValue))
                    {
                        if (!string.IsNullOrEmpty(downloadParameters.StartDate))
                            res += $"&StartDate={downloadParameters.StartDate}";
                        if (!string.IsNullOrEmpty(downloadParameters.EndDate))
                            res += $"&EndDate={downloadParameters.EndDate}";
                    }
                    break;

                case SessionTypeDTO.MT571AccountTypeStatus:
                    res = $"mt571download?CustodyAccountNumber=all&Download=Abholen&output=xml";
                    break;
                
                case SessionTypeDTO.MT515IncomingTransactionList:
                case SessionTypeDTO.MT535CustodyAccountTransactionList:
                case SessionTypeDTO.MT536PortfolioTransactionList:
                case SessionTypeDTO.MT566ConfirmationOfTrade:
                case SessionTypeDTO.MT320LoanNotification:
                case SessionTypeDTO.MT330LoanConfirmation:
                case SessionTypeDTO.MT350LoanReport:
                case SessionTypeDTO.MT590NoteOrder:
                case SessionTypeDTO.MT900ConfirmationOfDebit:
                case SessionTypeDTO.MT910ConfirmationOfCredit:
                case SessionTypeDTO.MT300ConfirmationOfForeignExcange:
                    // Only the compact form (such as "MT535") goes into ReportType; the spaced
                    // form is thrown away.
                    GetReportType(sessionType, out string reportTypeString, out string _);
                    res = $"mt5xxdownload?ReportType={reportTypeString}&DownloadAccount=all&DataSelectionType=newMT5XX&Download=Abholen&output=xml";
                    break;
                
                case SessionTypeDTO.SWIFTDataExchangeFormat:
                    res = $"ipidownload?IPIAccountNumber=all&IPIDataType=newIPI&Download=Abholen&output=xml";
                    break;
                
                case SessionTypeDTO.LSVParticipantContractType:
                    res = $"lsvdownload?LSVAccountNumber=all&LSVDataType=newLSV&Download=Abholen&LSVFormat=6&output=xml";
                    break;
                case SessionTypeDTO.ProfessionalDocuments:
                    res = $"bankdoccategorylist";
                    break;
                case SessionTypeDTO.BMessages:
                case SessionTypeDTO.CMessages:
                    // EDocRequestMsgStatus is lower-cased, so it must be non-null here.
                    string statusString = $"&MsgStatus={_ebankingParams.EDocRequestMsgStatus.ToLower()}";
                    string dateString = string.Empty;
                    // Dates are added only when both the start and the end are set; if only one is
                    // set, neither is sent.
                    if (!string.IsNullOrEmpty(_ebankingParams.EDocRequestEndDate) && !string.IsNullOrEmpty(_ebankingParams.EDocRequestStartDate))
                    {
                        dateString = $"&StartDate={_ebankingParams.EDocRequestStartDate}&EndDate={_ebankingParams.EDocRequestEndDate}";
                    }
                    res = $"messagedownload?MsgType={(sessionType == SessionTypeDTO.BMessages ? "B" : "M")}{statusString}&Download=Abholen{dateString}&output=xml";
                    break;
                default:
                    throw new Exception($"LogGuid = \"{logGuid}\" SessionTypeDTO = \"{sessionType}\" Message = \"Unknown Downloadtype\"");
            }
            return res;
        }

        /// <summary>
        /// Gives two spellings for each supported report: a compact one for the query string and
        /// one with a space, which GetDownloadResponse matches inside REPORT_TYPE. Any other
        /// session type gets empty strings for both.
        /// </summary>
        protected void GetReportType(SessionTypeDTO sessionType, out string reportType, out string sellazaReportTypeString)
        {
            switch (sessionType)
            {
                case SessionTypeDTO.MT515IncomingTransactionList:
                    reportType = "MT515";
                    sellazaReportTypeString = "MT 515";
                    break;
                case SessionTypeDTO.MT535CustodyAccountTransactionList:
                    reportType = "MT535";
                    sellazaReportTypeString = "MT 535";
                    break;
                case SessionTypeDTO.MT536PortfolioTransactionList:
                    reportType = "MT536";
                    sellazaReportTypeString = "MT 536";
                    break;
                case SessionTypeDTO.MT566ConfirmationOfTrade:
                    reportType = "MT566";
                    sellazaReportTypeString = "MT 566";
                    break;
                case SessionTypeDTO.MT320LoanNotification:
                    reportType = "MT320";
                    sellazaReportTypeString = "MT 320";
                    break;
                case SessionTypeDTO.MT330LoanConfirmation:
                    reportType = "MT330";
                    sellazaReportTypeString = "MT 330";
                    break;
                case SessionTypeDTO.MT350LoanReport:
                    reportType = "MT350";
                    sellazaReportTypeString = "MT 350";
                    break;
                case SessionTypeDTO.MT590NoteOrder:
                    reportType = "MT590";
                    sellazaReportTypeString = "MT 590";
                    break;
                case SessionTypeDTO.MT900ConfirmationOfDebit:
                    reportType = "MT900";
                    sellazaReportTypeString = "MT 900";
                    break;
                case SessionTypeDTO.MT910ConfirmationOfCredit:
                    reportType = "MT910";
                    sellazaReportTypeString = "MT 910";
                    break;
                case SessionTypeDTO.MT300ConfirmationOfForeignExcange:
                    reportType = "MT300";
                    sellazaReportTypeString = "MT 300";
                    break;
                default:
                    reportType = string.Empty;
                    sellazaReportTypeString = string.Empty;
                    break;
            }
        }
	}
}
