/*
 * Supplies the Downloader base class with the e-document parts of a download: the EDOCGET and
 * EDOCCONFIRM function strings, a 30-day query window and the way a reply is read. A reply whose
 * STATUS starts with 'I' either means no new documents (1002, reported as 12) or carries a
 * document. A document that has both content and a file name is wrapped in FILENAME and FILE tags
 * and then confirmed, and the confirmation result becomes the result. Two known account errors are
 * treated as success with no data, and any other error keeps a code of at least 1.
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
    public class EDocDownloadHandler : Downloader
    {
        public EDocDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
        : base(specificPlatform, valnerelIntraService, valnerelLogger, logType, finnovaParams) { }

        protected override DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail)
        {
            return new DownloadParameters() { ContractNumber = contractDetail.Number };
        }

        /// <summary>
        /// The download parameters are ignored; the window always runs from 30 days ago to today in
        /// dd.MM.yyyy form. For example, a run on 31.03.2024 gives VON_DAT=01.03.2024 and
        /// BIS_DAT=31.03.2024.
        /// </summary>
        protected override string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber)
        {
            var now = DateTime.Now;
            var start = now.AddDays(-30);

            var von = start.ToString("dd.MM.yyyy");
            var bis = now.ToString("dd.MM.yyyy");

            return  String.Format("&VON_DAT={0}&BIS_DAT={1}&KONTO={2}&WITH_OLD=0",
                                  von,
                                  bis,
                                  accountNumber);
        }

        protected override async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes, SessionTypeDTO sessionType, string accountNumber)
        {
            string status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>", 0);
            string errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>", 0);
            // Parses everything after the first character of STATUS, so a missing or non-numeric
            // status throws instead of returning a result code.
            int errorCode = int.Parse(status.Substring(1));
            CommResponse downloadResponse = new CommResponse
            {
                Result = new Result
                {
                    ResultCode = errorCode,
                    ResultDescription = errMsg,
                },
            };

            /* download first confirm files */
            if (status[0] == 'I')
            {
                /* Wait - no new e-doc files */
                if (errorCode == 1002)
                {
                    downloadResponse.Result.ResultCode = 12;
                    return downloadResponse;
                }

                string xml = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>", 0);

                // An 'I' status without content or without a file name keeps the parsed code and
                // returns no data and no confirmation.
                if (!string.IsNullOrWhiteSpace(xml))
                {
                    string filename = StringUtil.ExtractSubString(xmlRes, "<FILENAME>", "</FILENAME>", 0);
                    if (!string.IsNullOrWhiteSpace(filename))
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append("<FILENAME>");
                        sb.Append(filename);
                        sb.Append("</FILENAME>");
                        sb.Append("<FILE>");
                        sb.Append(xml);
                        sb.Append("</FILE>");

                        downloadResponse.Data = sb.ToString();

                        // Only a document with its name is confirmed; the confirmation result
                        // replaces the download result, so a failed confirmation fails the download.
                        var confirmResult = await Confirm(logGuid);
                        downloadResponse.Result.ResultCode = confirmResult.Result.ResultCode;
                        downloadResponse.Result.ResultDescription = confirmResult.Result.ResultDescription;
                    }
                }
            }
            else if (errMsg.IndexOf("Die Kontonummer") >= 0 && errMsg.IndexOf("ist ungültig") >= 0)
            {
                downloadResponse.Result.ResultCode = 0;
            }
            else if (errMsg == "Die gewählte Funktion ist für diese Kontoart nicht zugelassen.")
            {
                downloadResponse.Result.ResultCode = 0;
            }
            else
            {
                // Other errors always end non-zero; for example, an error status carrying code 0
                // is reported as 1.
                downloadResponse.Result.ResultCode = Math.Max(1, errorCode);
            }


            return downloadResponse;
        }

        protected override string GetDownloadString()
        {
            return "FUNCTION=EDOCGET";
        }

        protected override string GetConfirmString()
        {
            return "FUNCTION=EDOCCONFIRM";
        }
    }
}
