/*
 * Base class for Sobaco session services: it sends HTTP POSTs through the inherited HttpTask and
 * parses the bank's plain-text answers, where each value sits between a BEGIN_ and an END_ marker.
 * PostTask does not throw to its caller; an exception becomes result code 99 in the returned
 * CommResponse. GetGeneralResult checks only that the transmission markers are present, while
 * GetServerAnswer pulls out the next URL and maps it to a number, then the session id, error
 * message, contract and file. The parameters and shared session data from the constructor are kept
 * in protected fields for subclasses.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using SessionSharedData = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco.SessionSharedData;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco
{
    public class SobacoBaseService : BaseService
    {
        protected SobacoParams SobacoParams;
        protected SessionSharedData SharedData;

        public SobacoBaseService(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, SobacoParams sobacoParams, SessionSharedData sharedData)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            SobacoParams = sobacoParams;
            SharedData = sharedData;
        }

        /// <summary>
        /// Sends one POST with the body encoded as ISO-8859-1 and the answer decoded as UTF-8,
        /// through the proxy from SobacoParams and with Timeout left null. On success Data holds
        /// the answer and ResultCode is 0; on failure Data is not assigned and ResultCode is 99
        /// with the message in ResultDescription.
        /// </summary>
        protected async Task<CommResponse> PostTask(string logGuid, string url, string httpBody, string contentType)
        {
            ExceptionDispatchInfo capturedException = null;
            var commResponse = new CommResponse();
            commResponse.Result = new Result();
            try
            {
                var httpWebRequestPar = new XHttpWebRequestPar
                {
                    Method = HttpMethod.Post,
                    Url = url,
                    ProxyUrl = SobacoParams.HttpProxy,
                    Timeout = null,
                    ContentType = contentType,
                    Message = httpBody,
                    RequestEncoding = Encoding.GetEncoding("ISO-8859-1"),
                    ResponseEncoding = Encoding.UTF8,
                    UserAgent = Constants.UserAgent,
                    Accept = "*/*",
                };

                commResponse.Data = await HttpTask(logGuid, httpWebRequestPar);
                commResponse.Result.ResultCode = 0;
            }
            catch (System.Net.WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                commResponse.Result.ResultCode = 99;
                commResponse.Result.ResultDescription = string.Format("LogGuid = \"{0}\" WebException in LoginManager.PostTask: Message = \"{1}\"", logGuid, ex.Message);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                commResponse.Result.ResultCode = 99;
                commResponse.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in LoginManager.PostTask: Message = \"{1}\"", logGuid, ex.Message);
            }
            // Logging happens after the catch blocks so it can be awaited; both catch paths reach
            // it.
            if (capturedException != null && (capturedException.SourceException != null))
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in LoginManager.PostTask: ", logGuid);
            }
            return commResponse;
        }

        /// <summary>
        /// Overload for form posts; it only fills in the application/x-www-form-urlencoded content
        /// type.
        /// </summary>
        protected async Task<CommResponse> PostTask(string logGuid, string url, string httpBody)
        {
            string contentType = "application/x-www-form-urlencoded";
            return await PostTask(logGuid, url, httpBody, contentType);
        }

        /// <summary>
        /// Returns code 9 as soon as either marker is missing and 0 when both occur anywhere in the
        /// text; their order is not checked.
        /// </summary>
        public Result GetGeneralResult(string serverPlainResponse)
        {
            var commResult = new Result();

            //  BEGIN_TRANSMISSION
            if (serverPlainResponse.IndexOf("BEGIN_TRANSMISSION", StringComparison.Ordinal) < 0)
            {
                commResult.ResultCode = 9;
                commResult.ResultDescription = "Tag 'BEGIN_TRANSMISSION' not found.";
                return commResult;
            }

            //  END_TRANSMISSION
            if (serverPlainResponse.IndexOf("END_TRANSMISSION", StringComparison.Ordinal) < 0)
            {
                commResult.ResultCode = 9;
                commResult.ResultDescription = "Tag 'END_TRANSMISSION' not found.";
                return commResult;
            }
            commResult.ResultCode = 0;
            commResult.ResultDescription = string.Empty;
            return commResult;
        }

        /// <summary>
        /// Result codes: 1 no URL, 2 unknown URL, 3 no session id, 9 a server error message, or the
        /// contract lookup's own code; 0 otherwise. Parsing stops early on 1, 2, 9 and a failed
        /// contract lookup.
        /// </summary>
        public Response GetServerAnswer(string serverPlainResponse, string contract)
        {
            var commResults = new Response
            {
                Result =
                {
                    ResultCode = 0
                }
            };
            //  BEGIN_URL .. END_URL
            commResults.NextUrl = GetAnswerTagsValue(serverPlainResponse, "BEGIN_URL", "END_URL");
            if (string.IsNullOrEmpty(commResults.NextUrl))
            {
                commResults.Result.ResultCode = 1;
                commResults.Result.ResultDescription = @"'Tag 'BEGIN_URL/END_URL' not found.";
                return commResults;
            }
            // Uppercasing before matching makes the keyword tests case-insensitive, and the
            // returned NextUrl is uppercase.
            commResults.NextUrl = commResults.NextUrl.ToUpper();
            // The first keyword found wins, so LOGIN is tested last because LOGINNEXTCODE and
            // LOGINNEWPASSWORD also contain it; only a match after position 0 counts. Example:
            // /APP/LOGINNEWPASSWORD gives 5, /APP/LOGIN gives 0.
            if (commResults.NextUrl.IndexOf("MOBILENEXTTOKEN", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 1;
            else if (commResults.NextUrl.IndexOf("CONTRACT", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 2;
            else if (commResults.NextUrl.IndexOf("ENTERAPPLICATION", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 3;
            else if (commResults.NextUrl.IndexOf("LOGINNEXTCODE", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 4;
            else if (commResults.NextUrl.IndexOf("LOGINNEWPASSWORD", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 5;
            else if (commResults.NextUrl.IndexOf("MOBILENEWPIN", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 6;
            else if (commResults.NextUrl.IndexOf("DOWNLOADMT940", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 7;
            else if (commResults.NextUrl.IndexOf("DOWNLOADBESR", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 8;
            else if (commResults.NextUrl.IndexOf("TRANSFERDTA", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 9;
            else if (commResults.NextUrl.IndexOf("LOGOUT", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 10;
            else if (commResults.NextUrl.IndexOf("LOGIN", StringComparison.Ordinal) > 0)
                commResults.NextUrlCode = 0;
            else
            {
                commResults.Result.ResultDescription = @"Unknown next-url: " + commResults.NextUrl;
                commResults.Result.ResultCode = 2;
                return commResults;
            }

            //  BEGIN_SESSION_ID  .. END_SESSION_ID
            commResults.SessionId = GetAnswerTagsValue(serverPlainResponse, "BEGIN_SESSION_ID", "END_SESSION_ID");
            // A missing session id sets code 3 but parsing continues.
            if (string.IsNullOrEmpty(commResults.SessionId))
            {
                commResults.Result.ResultDescription = @"'Tag 'BEGIN_SESSION_ID/END_SESSION_ID' not found.";
                commResults.Result.ResultCode = 3;
            }

            // Any non-empty text between the error markers becomes the description and ends
            // parsing with code 9.
            commResults.Result.ResultDescription = GetAnswerTagsValue(serverPlainResponse, "BEGIN_ERROR_MSG", "END_ERROR_MSG");
            if (!string.IsNullOrEmpty(commResults.Result.ResultDescription))
            {
                commResults.Result.ResultCode = 9;
                return commResults;
            }

            //  BEGIN_GOBANKING_DATA  .. END_GOBANKING_DATA
            string gobankingData = GetAnswerTagsValue(serverPlainResponse, "BEGIN_GOBANKING_DATA", "END_GOBANKING_DATA");
            // Without GOBANKING data the answer carries no contract or file, and parsing ends
            // here.
            if (string.IsNullOrEmpty(gobankingData)) return commResults;
            // Only a CONTRACT next URL (code 2) looks up the contract; its value is stored even
            // when the lookup fails.
            if (commResults.NextUrlCode == 2) // CONTRACT
            {
                CommResponse commResult = SelectContractList(gobankingData, contract);
                commResults.Contract = commResult.Data;
                if (commResult.Result.ResultCode != 0)
                {
                    commResults.Result = commResult.Result;
                    return commResults;
                }
            }

            // The file body is the one value GetAnswerTagsValue does not trim.
            commResults.File = GetAnswerTagsValue(serverPlainResponse, "BEGIN_FILE", "END_FILE");

            return commResults;
        }

        /// <summary>
        /// Finds CONTRACT_ID="&lt;contract&gt;" followed by a space in the list as given,
        /// case-sensitively, then returns contract.Length characters from the uppercased copy.
        /// Adding 13, the length of CONTRACT_ID=", moves pos to the id's first character. Example:
        /// contract ab12 listed as CONTRACT_ID="ab12" returns AB12.
        /// </summary>
        private CommResponse SelectContractList(string sobacoContractList, string contract)
        {
            var commResult = new CommResponse();
            commResult.Result = new Result();
            string strTemp = sobacoContractList.ToUpper();
            string contractTag = string.Format("CONTRACT_ID=\"{0}\" ", contract);
            int pos = sobacoContractList.IndexOf(contractTag, StringComparison.Ordinal);
            if (pos < 0)
            {
                commResult.Result.ResultCode = 1;
                commResult.Result.ResultDescription = string.Format("Cannot find '{0}' in contract list.", contract);
                return commResult;
            }
            commResult.Result.ResultCode = 0;
            pos += 13;
            commResult.Data = strTemp.Substring(pos, contract.Length);
            return commResult;
        }

        /// <summary>
        /// Returns the text between the first beginTag and the first endTag after it, or null if
        /// either is missing. Every &lt;br&gt; is removed and the result trimmed, except for
        /// BEGIN_FILE so file content keeps its whitespace. Example: BEGIN_URL /a/LOGIN&lt;br&gt;
        /// END_URL gives /a/LOGIN.
        /// </summary>
        protected string GetAnswerTagsValue(string response, string beginTag, string endTag)
        {
            int pos1 = response.IndexOf(beginTag, StringComparison.Ordinal);
            if (pos1 < 0) return null;
            // Searching from the end of beginTag ignores any endTag occurring before the value.
            int pos2 = response.IndexOf(endTag, pos1 + beginTag.Length, StringComparison.Ordinal);
            if (pos2 < 0) return null;
            string result = response.Substring(pos1 + beginTag.Length, pos2 - pos1 - beginTag.Length);
            result = result.Replace("<br>", ""); // remove '<br>'
            if (beginTag != "BEGIN_FILE") result = result.Trim();
            return result;
        }
    }
}
