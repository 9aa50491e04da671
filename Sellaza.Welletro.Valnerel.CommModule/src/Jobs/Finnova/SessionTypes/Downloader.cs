/*
 * Serves as the base for Finnova session handlers that fetch a file from the bank's
 * extInterface.file endpoint and store it for a batch item. ExecuteTask calls DownloadTask, which
 * turns exceptions into code -1, then writes a successful response's data to a new file and
 * confirms it; code 12 ends the item without a file. For account-based session types given no
 * account, HttpGetDownloadTask first requests the account overview and records each account and
 * its flags in an ini-style profile file. HttpGetDownloadAllTask then reads that file back and
 * downloads each enabled account in turn. Subclasses supply the query, function and confirm
 * strings and the response parsing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Linq;
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public abstract class Downloader : ISessionHandler
    {
        protected readonly IHelperManager SpecificPlatform;
        protected readonly IValnerelLogManager ValnerelLogger;
        protected readonly LogType LogType;
        protected readonly FinnovaParams FinnovaParams;
        /// <summary>
        /// Creates the download file and confirms its receipt in ExecuteTask.
        /// </summary>
        protected FileManager FileManager;

        /// <summary>
        /// Profile file that HandleOverviewResponse writes and HttpGetDownloadAllTask reads: a
        /// contract section listing numbered account sections and a Count, plus one section per
        /// account holding its ID and download flags.
        /// </summary>
        protected const string ConfigIniFileRelativePath = @".\isclnt.config.txt";
        
        protected Downloader(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
        {
            SpecificPlatform = specificPlatform;
            ValnerelLogger = valnerelLogger;
            LogType = logType;
            FinnovaParams = finnovaParams;
            FileManager = new FileManager(specificPlatform, valnerelIntra, valnerelLogger, logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult = new ExeResult();

            DownloadParameters downloadParameters = GetDownloadParameters(batchLogItem, contractDetail);

            // The batch item's Type is the session type, which decides in HttpGetDownloadTask
            // whether the account overview is fetched first.
            CommResponse downloadResponse = await DownloadTask(logGuid, batchLogItem.Type, true, downloadParameters);

            if (downloadResponse == null ||downloadResponse.Result == null)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Message = \"DownloadResponse is NULL in Mt940DownloadHandler.ExecuteTask\"",
                    logGuid);
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;

            // Code 12 means nothing to deliver and ends the item as IspOk without creating a file;
            // every other non-zero code, including -1 from an exception, is IspError.
            if (downloadResponse.Result.ResultCode != 0)
            {
                exeResult.Status =
                    downloadResponse.Result.ResultCode == 12 ? ExeStatus.IspOk : ExeStatus.IspError;
                return exeResult;
            }

            // Every subclass creates the file with purpose MT940Standard, CAMT downloads included.
            CommModuleFileInfo file4DownloadedContent = await FileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem,
                FilePurposeDTO.MT940Standard);

            var isWritten = await FileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data);
            if (!isWritten)
            {
                exeResult.Result.ResultCode = 1097;
                exeResult.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, file4DownloadedContent.FullFilePath);
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }

            // Only the confirmation's description is kept, joined with "; "; its code leaves the
            // status at IspContinue.
            Result confirmResult = await FileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
            if (!string.IsNullOrEmpty(confirmResult.ResultDescription))
                exeResult.Result.ResultDescription += "; " + confirmResult.ResultDescription;

            exeResult.Status = ExeStatus.IspContinue;
            return exeResult;
        }

        protected abstract DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail);

        public bool SetSessionInactive { get; private set; }

        protected async Task<CommResponse> DownloadTask(string logGuid, SessionTypeDTO sessionType, bool useDownloadParameters, DownloadParameters downloadParameters)
        {
            // The exception is captured in the catch block and logged after it with its original
            // stack trace, while the caller receives a code -1 response instead of the exception.
            ExceptionDispatchInfo capturedException = null;
            CommResponse res;
            try
            {
                res = await HttpGetDownloadTask(logGuid, sessionType, useDownloadParameters, downloadParameters);
            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);
                res = new CommResponse {Result = new Contracts.BankProtocols.Result()};
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: Message = \"{1}\"", logGuid, exc.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: ", logGuid);
            }

            return res;
        }

        protected async Task<CommResponse> HttpGetDownloadTask(string logGuid, SessionTypeDTO sessionType, bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber = null, bool accountOverview = false)
        {
            // For these session types with no account, the overview request comes first and its
            // failure is returned as is; on success every account recorded in the profile file is
            // downloaded separately. A non-empty account number skips this branch and requests
            // that one account.
            if (!accountOverview && (sessionType is SessionTypeDTO.GetkAuf or SessionTypeDTO.Gettje or SessionTypeDTO.GetFzs or SessionTypeDTO.CAMT052 or SessionTypeDTO.CAMT053GET or SessionTypeDTO.CAMT054 or SessionTypeDTO.CAMT054GET) && string.IsNullOrEmpty(accountNumber))
            {
                var accountOverviewResponse = await HttpGetDownloadTask(logGuid, sessionType, useDownloadParameters, downloadParameters, accountNumber, true);
                if (accountOverviewResponse.Result.ResultCode != 0)
                    return accountOverviewResponse;

                return await HttpGetDownloadAllTask(logGuid, sessionType, useDownloadParameters, downloadParameters);
            }

            var protocol = FinnovaParams.IsHttps ? "https" : "http";

            var postUrl = string.Format("{0}://{1}/ebanking/extInterface.file", protocol, FinnovaParams.Url);
            string downloadString = null;
            // Built even for the overview request, then dropped there.
            var queryString = GetQueryString(useDownloadParameters, downloadParameters, accountNumber);
            if (accountOverview)
            {
                downloadString = "FUNCTION=KTOUEBERSICHT";
                queryString = string.Empty;
            }
            else
            {
                downloadString = GetDownloadString();
            }
            
            // Gives
            // {protocol}://{Url}/ebanking/extInterface.file?FUNCTION=...&BANK={BankShortName}&LANGUAGE=german,
            // followed by the subclass query.
            string requestString = string.Format("{0}?{1}&BANK={2}&LANGUAGE=german", postUrl, downloadString, FinnovaParams.BankShortName);
            requestString += queryString;

            // ISO-8859-15 is used for both the request and the decoding of the reply.
            var responseEncoding = System.Text.Encoding.GetEncoding("ISO-8859-15");

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, requestString);

            XHttpWebRequestPar xHttpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = requestString,
                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = responseEncoding,
                ResponseEncoding = responseEncoding,
            };

            // Sent through Post with Method set to Get and an empty message; a null reply is
            // treated as an empty body.
            var responsePost = await SpecificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);

            var resData = responsePost?.XmlData ?? string.Empty;

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);

            // The overview reply fills the profile file; every other reply goes to the subclass
            // parser.
            if (accountOverview)
            {
                return await HandleOverviewResponse(logGuid, resData, downloadParameters);
            }

            var downloadResponse = await GetDownloadResponse(logGuid, resData, sessionType, accountNumber);
            return downloadResponse;
        }

        private async Task<CommResponse> HandleOverviewResponse(string logGuid, string resData, DownloadParameters downloadParameters)
        {
            // Code 0 only for an 'I' status; otherwise nothing is written and the error result is
            // returned.
            var result = GetBaseResponse(resData);
            if (result.Result.ResultCode == 0)
            {
                var file = StringUtil.ExtractSubString(resData, "<FILE>",
                    "</FILE>");
                // The text before the first ';' names the contract section, e.g. "ABC;..." with
                // contract 42 gives section ABC_42.
                var startIndex = file.IndexOf(';');
                if (startIndex < 0)
                {
                    result.Result.ResultDescription = "'Kontouebersicht': invalid format.";
                    return result;
                }

                var responseType = file.Substring(0, startIndex);

                var sectionContract = string.Format("{0}_{1}", responseType, downloadParameters.ContractNumber);
                // The first six lines of the overview are skipped; every remaining non-blank line
                // must have an account number in its second ';' field, or fields[1] throws.
                var accounts = file.Split('\n').Skip(6).Where(l => !string.IsNullOrWhiteSpace(l));
                var enumerable = accounts as string[] ?? accounts.ToArray();
                // With no account lines the description is set but the code stays 0, so
                // HttpGetDownloadTask still goes on to HttpGetDownloadAllTask.
                if (!enumerable.Any())
                {
                    result.Result.ResultDescription = "'Kontouebersicht': invalid format.";
                    return result;
                }

                var accountCounter = 0;
                foreach (var line in enumerable)
                {
                    accountCounter++;
                    var fields = line.Split(';');
                    var accountNumber = fields[1];

                    // E.g. account 100 gets section ABC_42_100.
                    var sectionKto = string.Format("{0}_{1}", sectionContract, accountNumber);

                    var iniSestion = sectionKto;
                    const string iniKey = "GETBESR";
                    var iniValue = SpecificPlatform.ConfigManager.GetProfileValue(iniSestion, iniKey, "YES", ConfigIniFileRelativePath);
                    // An existing flag is kept but normalized: empty or starting with Y, y, J, j
                    // or 1 is written back as YES, anything else as NO; a missing GETBESR becomes
                    // YES.
                    var tofloat = iniValue.Length == 0 || iniValue[0] == 'Y' || iniValue[0] == 'y' || iniValue[0] == 'J' || iniValue[0] == 'j' || iniValue[0] == '1';
                    SpecificPlatform.ConfigManager.WriteProfileValue(iniSestion, iniKey, tofloat ? "YES" : "NO", ConfigIniFileRelativePath);
                    await ValnerelLogger.InfoTask(LogType, $"LogGuid - \"{logGuid}\" accountNumber - \"{accountNumber}\" iniSestion - \"{iniSestion}\" iniKey - \"{iniKey}\"  iniValue \"{iniValue}\"");

                    iniSestion = sectionKto;
                    const string iniKey1 = "GETKTO";
                    // GETKTO is normalized the same way; its missing default "Y" becomes YES.
                    iniValue = SpecificPlatform.ConfigManager.GetProfileValue(iniSestion, iniKey1, "Y", ConfigIniFileRelativePath);
                    tofloat = iniValue.Length == 0 || iniValue[0] == 'Y' || iniValue[0] == 'y' || iniValue[0] == 'J' || iniValue[0] == 'j' || iniValue[0] == '1';
                    SpecificPlatform.ConfigManager.WriteProfileValue(iniSestion, iniKey1, tofloat ? "YES" : "NO", ConfigIniFileRelativePath);
                    await ValnerelLogger.InfoTask(LogType, $"LogGuid - \"{logGuid}\" accountNumber - \"{accountNumber}\" iniSestion - \"{iniSestion}\" iniKey - \"{iniKey}\"  iniValue \"{iniValue}\"");

                    // ID holds the account number HttpGetDownloadAllTask sends, and the contract
                    // section's numbered keys (1, 2, ...) point to the account sections in
                    // overview order.
                    SpecificPlatform.ConfigManager.WriteProfileValue(iniSestion, "ID", accountNumber, ConfigIniFileRelativePath);
                    SpecificPlatform.ConfigManager.WriteProfileValue(sectionContract, accountCounter.ToString(), sectionKto, ConfigIniFileRelativePath);
                }

                // Count bounds the loop in HttpGetDownloadAllTask, so numbered keys left from a
                // longer earlier overview are ignored; e.g. accounts 100 and 200 give [ABC_42]
                // 1=ABC_42_100, 2=ABC_42_200, Count=2.
                SpecificPlatform.ConfigManager.WriteProfileValue(sectionContract, "Count", accountCounter.ToString(), ConfigIniFileRelativePath);
            }
            return result;
        }

        protected CommResponse GetBaseResponse(string xml)
        {
            // The code starts at 1, so an empty or missing STATUS counts as an error.
            var baseResponse = new CommResponse { Result = new Contracts.BankProtocols.Result() };

            var statusId = StringUtil.ExtractSubString(xml, "<STATUS>", "</STATUS>");
            var resultText = StringUtil.ExtractSubString(xml, "<ERR_MSG>", "</ERR_MSG>");
            baseResponse.Result = new Contracts.BankProtocols.Result()
            {
                ResultCode = 1,
                ResultDescription = resultText
            };

            if (!string.IsNullOrEmpty(statusId) && statusId.StartsWith("I"))
            {
                baseResponse.Result.ResultCode = 0;
            }
            else if (!string.IsNullOrEmpty(statusId))
            {
                int statusNumber;
                // The number after the first letter becomes the code, never below 1: "E0042" gives
                // 42, while "E" or "Exyz" fails to parse, leaves 0 and gives 1.
                int.TryParse(statusId.Substring(1), out statusNumber);
                baseResponse.Result.ResultCode = Math.Max(1, statusNumber);
            }

            return baseResponse;
        }

        private async Task<CommResponse> HttpGetDownloadAllTask(string logGuid, SessionTypeDTO sessionType,
            bool useDownloadParameters, DownloadParameters downloadParameters)
        {
            var gotData = false;
            string valueSession;

            // Maps the session type to the per-account profile key that enables it; every type
            // HttpGetDownloadTask routes here has a case.
            switch (sessionType)
            {
                case SessionTypeDTO.Gettje:
                    valueSession = "GETBESR";
                    break;
                case SessionTypeDTO.GetkAuf:
                    valueSession = "GETKTO";
                    break;
                case SessionTypeDTO.GetFzs:
                    valueSession = "GETEDOC";
                    break;
                case SessionTypeDTO.CAMT053GET:
                    valueSession = "CAMT053GET";
                    break;
                case SessionTypeDTO.CAMT054:
                    valueSession = "CAMT054FILE";
                    break;
                case SessionTypeDTO.CAMT052:
                    valueSession = "CAMT052";
                    break;
                case SessionTypeDTO.CAMT054GET:
                    valueSession = "CAMT054GET";
                    break;
                default:
                    return new CommResponse
                    {
                        Result = new Contracts.BankProtocols.Result()
                    }; 
            }
            // The section is named from BankShortName, while HandleOverviewResponse names it from
            // the overview's first field, so the accounts are found only when the two match.
            var sectionContract = string.Format("{0}_{1}", FinnovaParams.BankShortName, downloadParameters.ContractNumber);
            int count;
            // Count defaults to "0" when absent, which runs no loop and ends with code 12; a
            // non-numeric Count returns code 0 with no data.
            if (!int.TryParse(SpecificPlatform.ConfigManager.GetProfileValue(sectionContract, "Count", "0", ConfigIniFileRelativePath), out count))
            {
                return new CommResponse
                {
                    Result = new Contracts.BankProtocols.Result()
                    {
                        ResultCode = 0,
                    }
                };
            }
            var res = new CommResponse
            {
                Result = new Contracts.BankProtocols.Result
                {
                    ResultCode = 0,
                }
            };
            for (var i=1; i<=count;i++)
            {
                var accountSection = SpecificPlatform.ConfigManager.GetProfileValue(sectionContract, i.ToString(), "", ConfigIniFileRelativePath);
                // A missing flag defaults to YES; the overview writes only GETBESR and GETKTO, so
                // the other session keys are enabled unless set in the file.
                var iniValue = SpecificPlatform.ConfigManager.GetProfileValue(accountSection, valueSession, "YES",
                    ConfigIniFileRelativePath);
                var tofloat = iniValue.Length == 0 || iniValue[0] == 'Y' || iniValue[0] == 'y' || iniValue[0] == 'J' || iniValue[0] == 'j' || iniValue[0] == '1';
                if (tofloat)
                {
                    var accountNumber = SpecificPlatform.ConfigManager.GetProfileValue(accountSection, "ID", "",
                        ConfigIniFileRelativePath);
                    // A non-empty ID makes this nested call request that one account directly.
                    var accountRes = await HttpGetDownloadTask(logGuid, sessionType, useDownloadParameters,
                        downloadParameters, accountNumber);
                    // Any code other than 0 or 12 stops the loop and returns that account's
                    // response, dropping the data gathered so far.
                    if (accountRes.Result.ResultCode != 0 &&
                        accountRes.Result.ResultCode != 12)
                        return accountRes;

                    if (accountRes.Result.ResultCode != 12)
                    {
                        gotData = true;
                    }

                    // Each enabled account adds "\r\n" and its data (none for 12), and the
                    // combined result takes that account's Result object; e.g. accounts returning
                    // 12 then 0 give "\r\n\r\n" plus the second file, code 0.
                    res.Data += "\r\n";
                    res.Data += accountRes.Data;
                    res.Result = accountRes.Result;
                }
            }

            // When no enabled account returned 0, including when none is enabled, the code becomes
            // 12.
            if (!gotData)
            {
                res.Result.ResultCode = 12;
            }
            return res;
        }

        /// <summary>
        /// Supplies the query appended after LANGUAGE; it receives the account number of the nested
        /// per-account call, or null otherwise.
        /// </summary>
        protected abstract string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber);
        /// <summary>
        /// Turns the raw reply into a CommResponse: code 0 with Data for a file, 12 for nothing to
        /// fetch, anything else an error.
        /// </summary>
        protected abstract Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes, SessionTypeDTO sessionType, string accountNumber);
        protected abstract string GetDownloadString();
        /// <summary>
        /// Supplies the FUNCTION part that Confirm sends.
        /// </summary>
        protected abstract string GetConfirmString();

        /// <summary>
        /// Sends the subclass's confirm function with the same URL, bank, language and encoding as
        /// a download but no query, and reduces the reply to GetBaseResponse's code, which is 0
        /// only for an 'I' status.
        /// </summary>
        protected async Task<CommResponse> Confirm(string logGuid)
        {
            var protocol = FinnovaParams.IsHttps ? "https" : "http";

            var postUrl = string.Format("{0}://{1}/ebanking/extInterface.file", protocol, FinnovaParams.Url);
            var requestString = string.Format("{0}?{1}&BANK={2}&LANGUAGE=german", postUrl, GetConfirmString(), FinnovaParams.BankShortName);

            const string encodingString = @"ISO-8859-15";

            var responseEncoding = System.Text.Encoding.GetEncoding(encodingString);
             
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, requestString);

            var xHttpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = requestString,
                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = responseEncoding,
                ResponseEncoding = responseEncoding,
            };

            var responsePost = await SpecificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);

            var resData = responsePost?.XmlData ?? string.Empty;

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);

            return GetBaseResponse(resData);
        }

        public string TransactionId { get; set; }
    }
}
