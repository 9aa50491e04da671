/*
 * Downloads MT940 statements day by day for each account and saves them together as one file. The
 * first day for each account comes from a "LastDay" entry in Sobaco.Ini, keyed by bank, contract
 * and account, or is 62 days back when no entry is stored. After a successful run the entry is
 * moved to today. DownloadTask posts one single-day request and turns the server's "no MT940
 * available" answers into success, so the loop keeps going. SaveDownloadedContent then writes the
 * result, or reports no data when nothing came back.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco.SessionTypes
{
    public class Mt940DownloadHandler : DownloadHandlerBase, ISessionHandler
    {
        public Mt940DownloadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FileManager fileManager, SobacoParams sobacoParams, SessionSharedData sharedData, AccountListResult accountListResponse)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, sobacoParams, accountListResponse, fileManager, sharedData)
        {
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            if (AccountListResponse.Result.Result.ResultCode != 0)
            {
                return new ExeResult{Result = AccountListResponse.Result.Result, Status = ExeStatus.IspFatalError}; 
            }

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Start download MT940", logGuid);

            var fileData = string.Empty;
            var info = string.Empty;
            // endTime is taken once, so every account ends on the same day and gets the same
            // LastDay value.
            var endTime = DateTime.Now;
            Response resp = null; 
            foreach (var account in AccountListResponse.Accounts)
            {
                // For example, bank 1, contract 2 and account 3 give the section "B1_C2_K3".
                var section = string.Format("B{0}_C{1}_K{2}", contractDetail.BankId, contractDetail.Number, account);
                var startTime = GetStartDate(section, endTime);
                var iTime = startTime;
                // Sends one request per day, with start and end date equal. A stored start three
                // days before today gives four requests, the last of them for today.
                while (iTime <= endTime)
                {
                    resp = await DownloadTask(logGuid, contractDetail.Number, account, iTime, iTime, SharedData);

                    if (!string.IsNullOrEmpty(resp.File))
                    {
                        // Each file is wrapped in CRLF on both sides. Inside it, lone LF
                        // characters and tabs are removed while CRLF pairs are kept, using "@@" as
                        // a placeholder during the replacement.
                        fileData = fileData + "\r\n";
						resp.File = resp.File.Replace("\r\n", "@@").Replace("\n", "").Replace("\t", "").Replace("@@", "\r\n");
						fileData = fileData + resp.File;
                        fileData = fileData + "\r\n";
                    }

                    // Content from a failing day is kept, but the remaining days of this account
                    // are skipped.
                    if (resp.Result.ResultCode != 0)
                    {
                        break;
                    }
                    // Non-error messages, including the converted no-data answers, are gathered in
                    // info and logged once after all accounts are done.
                    if (!string.IsNullOrEmpty(resp.Result.ResultDescription))
                    {
                        info = info + string.Format("call with '{0}'; '{1}'; '{2}': message: '{3}'\r\n", account, iTime.ToString("dd.MM.yyyy"), iTime.ToString("dd.MM.yyyy"), resp.Result.ResultDescription);
                    }

                    iTime = iTime + new TimeSpan(1, 0, 0, 0);
                }

                // resp is the last response, possibly from an earlier account. fileData includes
                // earlier accounts' data, so an account with no data of its own can still advance
                // LastDay if an earlier account had some.
                if (resp != null && resp.Result.ResultCode == 0 && !string.IsNullOrEmpty(fileData))
                {
                    // The next run for this account starts again on endTime's day, so that day is
                    // requested once more.
                    SpecificPlatform.ConfigManager.WriteProfileValue(section, "LastDay", endTime.ToString("dd.MM.yyyy"), ".\\Sobaco.Ini");
                }
            }

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Info = \"{1}\"", logGuid, info);

            return await SaveDownloadedContent(logGuid, fileData);
        }

        private async Task<Response> DownloadTask(string logGuid, string contract, string account, DateTime startDateTime, DateTime endDateTime, SessionSharedData sharedData)
        {
            var response = new Response();
            
            var reqBody = string.Format("accountMT940ByUser={0}&dateFromMT940={1}&dateToMT940={2}&func=downloadMT940", account, startDateTime.ToString("dd.MM.yyyy"), endDateTime.ToString("dd.MM.yyyy"));
            var url = string.Format("https://{0}/controlCC/downloadMT940", SobacoParams.Url);

            var commRes = await PostTask(logGuid, url, reqBody);
            sharedData.LastCall = DateTime.Now;
            
            response.Result = GetGeneralResult(commRes.Data);
            if (response.Result.ResultCode != 0)
            {
                return response;
            }

            response = GetServerAnswer(commRes.Data, contract);

            // ResultCode 9 with NextUrlCode 7 becomes success only when the description contains
            // one of the three localized no-MT940 texts. The description is kept, so it still
            // reaches the info log.
            if (response.Result.ResultCode == 9 && response.NextUrlCode == 7)//No data available
            {
                if (response.Result.ResultDescription.IndexOf("Kein MT940 ist verfügbar.", StringComparison.Ordinal) != -1
                    || response.Result.ResultDescription.IndexOf("Nessun MT940 disponibile.", StringComparison.Ordinal) != -1
                    || response.Result.ResultDescription.IndexOf("Aucuns MT940 ne sont disponibles.", StringComparison.Ordinal) != -1)
                {
                    response.Result.ResultCode = 0;
                }
            }
            return response;
        }

        private DateTime GetStartDate(string section, DateTime endDate)
        {
            // The default start is 62 days before endDate. It is used both when the ini file has
            // no LastDay and when the stored value does not parse as dd.MM.yyyy.
            var temStartDate = endDate - new TimeSpan(62, 0, 0, 0);
            var temStartDateAsString = temStartDate.ToString("dd.MM.yyyy");
            var startDateAsString = SpecificPlatform.ConfigManager.GetProfileValue(section, "LastDay", temStartDateAsString, ".\\Sobaco.Ini");
            DateTime startDate;
            if (!DateTime.TryParseExact(startDateAsString, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
            {
                startDate = temStartDate;
            }
            return startDate;
        }

        /// <summary>
        /// Returns false, so this handler does not request that the session be set inactive.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }
    }
}
