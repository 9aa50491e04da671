/*
 * Supplies the Downloader base class with the ESR parts of a download: the ESRGET and ESRCONFIRM
 * function strings, the query up to a cut-off date and the way a reply is read. A reply whose
 * STATUS starts with 'I' returns 12 when there is nothing to fetch; otherwise the file is
 * confirmed and kept only if the confirmation succeeds. A missing-permission error also gives 12,
 * and every other status keeps its parsed code.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class EsrDownloadHandler : Downloader
    {
        public EsrDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
        : base(specificPlatform, valnerelIntraService, valnerelLogger, logType, finnovaParams) { }

        protected override DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail)
        {
            return new DownloadParameters() { ContractNumber = contractDetail.Number };
        }

        protected override string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber)
        {
            // The cut-off defaults to this time yesterday. A configured StartDate replaces it and
            // is parsed with the current culture.
            DateTime start = DateTime.Now.Add(TimeSpan.FromDays(-1));
            if (!string.IsNullOrEmpty(FinnovaParams.StartDate))
            {
                start = DateTime.Parse(FinnovaParams.StartDate);
            }

            // WITH_OLD switches the account parameter name from KONTO to ACCOUNT. A null account
            // always takes the KONTO branch with an empty value.
            if (accountNumber != null && FinnovaParams.WithOld)
                return String.Format("&BIS_DAT={0}&ACCOUNT={1}&WITH_OLD=on", start.ToString("dd.MM.yyyy"), accountNumber);

            return String.Format("&BIS_DAT={0}&KONTO={1}", start.ToString("dd.MM.yyyy"), accountNumber);
        }

        protected override async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes, SessionTypeDTO sessionType, string accountNumber)
        {
            string status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>", 0);
            string errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>", 0);
            // Parses everything after the first character of STATUS, so a missing or non-numeric
            // status throws.
            var errCode = int.Parse(status.Substring(1));
            var downloadResponse = new CommResponse { Result = new Result { ResultCode = errCode, ResultDescription = errMsg } };

            if (status[0] == 'I')
            {
                // 1002 means nothing new; the INFO_MSG text replaces the error message as the
                // description.
                if (errCode == 1002)
                {
                    downloadResponse.Result.ResultCode = 12;
                    downloadResponse.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, "<INFO_MSG>", "</INFO_MSG>", 0);
                    return downloadResponse;
                }

                var file = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>", 0);
                if (string.IsNullOrWhiteSpace(file))
                {
                    downloadResponse.Result.ResultCode = 12;
                    return downloadResponse;
                }

                // Confirm runs on a pool thread and is waited on there, so the await resumes only
                // once confirmation has finished. An exception from Confirm arrives wrapped in an
                // AggregateException.
                await Task.Run(() =>
                {
                    var commResponse = Confirm(logGuid).Result;

                    downloadResponse.Result.ResultCode = commResponse.Result.ResultCode;
                    downloadResponse.Result.ResultDescription = commResponse.Result.ResultDescription;
                    return;
                });

                // The file is kept only when confirmation returns 0; otherwise no data is
                // returned, and the confirmation's code and description remain.
                if (downloadResponse.Result.ResultCode == 0)
                {
                    downloadResponse.Data = file;
                }
            }
            else if (status[0] == 'E' && errMsg.ToLower().Contains("keine berechtigung"))
            {
                downloadResponse.Result.ResultCode = 12;
            }

            return downloadResponse;
        }

        protected override string GetDownloadString()
        {
            return "FUNCTION=ESRGET";
        }

        protected override string GetConfirmString()
        {
            return "FUNCTION=ESRCONFIRM";
        }
    }
}
