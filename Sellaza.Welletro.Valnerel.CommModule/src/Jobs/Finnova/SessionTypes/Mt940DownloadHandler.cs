/*
 * Downloads MT940 statements from Finnova for one account over a recent day window. The handler
 * turns the batch item into a day count, builds the query with a date range and the account
 * number, then reads the STATUS, ERR_MSG and FILE tags of the XML reply. A status starting with
 * 'I' yields the statement text, and the download is confirmed with MT940CONFIRM. Other statuses
 * become result codes. Two known account errors become MT940TryNextAccount, so the caller can move
 * on to the next account.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class Mt940DownloadHandler : Downloader
    {
        public Mt940DownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
            : base(specificPlatform, valnerelIntra, valnerelLogger, logType, finnovaParams)
        {
        }

        protected override string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber)
        {
            // With Initial940LoadDays 30, VON_DAT is 30 days before now and BIS_DAT is today, both
            // formatted as dd.MM.yyyy.
            DateTime fromDate = DateTime.Now.AddDays(-downloadParameters.Initial940LoadDays);
            DateTime toDate = DateTime.Now;

            return string.Format("&VON_DAT={0}&BIS_DAT={1}&KONTO={2}&WITH_OLD=0", fromDate.ToString("dd.MM.yyyy"),
                                 toDate.ToString("dd.MM.yyyy"), accountNumber);
        }

        protected override async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes, SessionTypeDTO sessionType, string accountNumber)
        {
            string status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>");
            string errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>");

            // STATUS is one letter followed by digits. For "I1002" the letter is 'I' and the code
            // is 1002. If the text after the letter is not an integer, int.Parse throws.
            int resultCode = int.Parse(status.Substring(1));
            CommResponse downloadResponse = new CommResponse()
            {
                Result = new Result()
                {
                    ResultCode = resultCode,
                    ResultDescription = errMsg,
                }
            };

            if (status[0] == 'I')
            {
                // Code 1002 with an 'I' status is mapped to DownloadFailedNotExist, and no file is
                // read or confirmed.
                if (resultCode == 1002)
                {
                    downloadResponse.Result.ResultCode = (int)ResultCode.DownloadFailedNotExist;
                }
                else
                {
                    string file = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>");
                    // Each ":25:" account tag is rewritten with the bank id as a prefix. With
                    // BankId "B1" and account "4711", ":25:4711" becomes ":25:B14711".
                    string oldAccount = string.Format(":25:{0}", accountNumber);
                    string newAccount = string.Format(":25:{0}{1}", FinnovaParams.BankId, accountNumber);
                    file = file.Replace(oldAccount, newAccount);

                    downloadResponse.Data = file;
                    // The confirm is sent only after the file has been taken into the response,
                    // and only on this success path.
                    await Confirm(logGuid);
                }
            }
            else
            {
                if (errMsg.IndexOf("Die Kontonummer") >= 0 && errMsg.IndexOf("ist ungültig") >= 0)
                {
                    downloadResponse.Result.ResultCode = (int)ResultCode.MT940TryNextAccount;
                }
                else if (errMsg == "Die gewählte Funktion ist für diese Kontoart nicht zugelassen.")
                {
                    downloadResponse.Result.ResultCode = (int)ResultCode.MT940TryNextAccount;
                }
                else
                {
                    // Any other failure yields a code of at least 1, so "E0000" produces 1 and not
                    // 0.
                    downloadResponse.Result.ResultCode = Math.Max(1, resultCode);
                }
            }
            return downloadResponse;
        }

        protected override string GetDownloadString()
        {
            return "FUNCTION=MT940GET";
        }

        protected override string GetConfirmString()
        {
            return "FUNCTION=MT940CONFIRM";
        }

        protected override DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail)
        {
            DownloadParameters downloadParameters = new DownloadParameters();
            string initial940LoadDaysString = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "mt940datatype", "Initial940LoadDays", string.Empty);
            // A missing or empty attribute means 30 days. A value that does not parse leaves
            // Initial940LoadDays at whatever DownloadParameters starts with.
            if (string.IsNullOrEmpty(initial940LoadDaysString))
            {
                downloadParameters.Initial940LoadDays = 30;
            }
            else
            {
                int initial940LoadDays;
                if (int.TryParse(initial940LoadDaysString, out initial940LoadDays))
                {
                    downloadParameters.Initial940LoadDays = initial940LoadDays;
                }
            }
            downloadParameters.ContractNumber = contractDetail.Number;
            return downloadParameters;
        }
    }
}
