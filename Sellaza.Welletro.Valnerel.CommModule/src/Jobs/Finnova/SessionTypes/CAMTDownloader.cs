/*
 * Specializes the Finnova Downloader for CAMT requests. The command string given to the
 * constructor becomes the FUNCTION parameter, and the query is built from yesterday's date (or a
 * configured start date) and the account number. The bank's XML reply is mapped to the result
 * codes Downloader understands. A successful reply that carries a file is acknowledged with a
 * confirm request before the file is handed back. Replies with no file, the 1002 status or a
 * permission error become code 12, which the base class treats as nothing to download.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class CAMTDownloader : Downloader
    {
        /// <summary>
        /// Null when the first constructor is used, which leaves both the download and the confirm
        /// string as "FUNCTION=" with no name.
        /// </summary>
        private string _command;

        public CAMTDownloader(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
            : base(specificPlatform, valnerelIntra, valnerelLogger, logType, finnovaParams)
        {
        }

        public CAMTDownloader(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams, string command)
            : base(specificPlatform, valnerelIntra, valnerelLogger, logType, finnovaParams)
        {
            _command = command;
        }

        protected override string GetConfirmString()
        {
            // Only CAMT053GET has a confirm function; any other command yields "FUNCTION=" with
            // nothing after it.
            var confirmString = "FUNCTION=" + (_command == "CAMT053GET" ? "CAMT053CONFIRM" : string.Empty);
            return confirmString;
        }

        protected override DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail)
        {
            var downloadParameters = new DownloadParameters
            {
                ContractNumber = contractDetail.Number,
            };

            return downloadParameters;
        }

        protected override async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes, SessionTypeDTO sessionType, string accountNumber)
        {
            var statusId = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>");
            var resultText = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>");

            // STATUS is one letter followed by a number, e.g. "I1002" gives prefix 'I' and code
            // 1002; an empty value, or one with no digits after the letter, makes Substring or
            // int.Parse throw, which DownloadTask turns into code -1.
            var resCode = int.Parse(statusId.Substring(1));
            var downloadResponse = new CommResponse
            {
                Result = new Contracts.BankProtocols.Result()
                {
                    ResultCode = resCode,
                    ResultDescription = resultText
                }
            };

            if (statusId[0] == 'I') // Success
            {
                // Status 1002 becomes 12, the no-data code, described by the INFO_MSG text.
                if (resCode == 1002)
                {
                    downloadResponse.Result.ResultCode = 12;
                    downloadResponse.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, "<INFO_MSG>", "</INFO_MSG>");
                }
                else
                {
                    var file = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>");

                    if (string.IsNullOrWhiteSpace(file))
                    {
                        downloadResponse.Result.ResultCode = 12;
                    }
                    else
                    {
                        // Confirm is waited on inside a pool thread; its code replaces the
                        // download code, so the file is returned only when the confirm reply has
                        // an 'I' status.
                        await Task.Run(() =>
                        {
                            var confirmResult = Confirm(logGuid).Result;
                            downloadResponse.Result.ResultCode = confirmResult.Result.ResultCode;
                            downloadResponse.Result.ResultDescription = confirmResult.Result.ResultDescription;
                        });

                        if (downloadResponse.Result.ResultCode == 0)
                        {
                            downloadResponse.Data = file;
                        }
                    }
                }
            }
            else if (statusId[0] == 'E') // Error
            {
                // A permission error ("keine berechtigung", any case) becomes 12; other error
                // statuses keep their parsed number.
                if (resultText.ToLower().Contains("keine berechtigung"))
                    downloadResponse.Result.ResultCode = 12;
            }

            return downloadResponse;
        }

        protected override string GetDownloadString()
        {
            var downloadString = "FUNCTION=" + _command;

            return downloadString;
        }

        protected override string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber)
        {
            // Defaults to the local time one day back; a configured StartDate replaces it and is
            // parsed with the current culture.
            var currentDate = DateTime.Now.Add(TimeSpan.FromDays(-1));

            if (!string.IsNullOrEmpty(FinnovaParams.StartDate))
            {
                currentDate = DateTime.Parse(FinnovaParams.StartDate);
            }

            // WITH_OLD=1 is added only with an account and WithOld set; a null account sends
            // ACCOUNT with no value. The leading '&' is needed because the string follows the
            // LANGUAGE parameter.
            if (accountNumber != null && FinnovaParams.WithOld)
            {
                return string.Format("&BIS_DAT={0}&ACCOUNT={1}&WITH_OLD=1", currentDate.ToString(@"dd.MM.yyyy"), accountNumber);
            }

            return string.Format("&BIS_DAT={0}&ACCOUNT={1}", currentDate.ToString(@"dd.MM.yyyy"), accountNumber);
        }
    }
}
