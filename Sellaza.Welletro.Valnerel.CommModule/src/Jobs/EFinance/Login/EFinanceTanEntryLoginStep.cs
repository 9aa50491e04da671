/*
 * Performs the TAN stage of an e-finance login: it shows the user the challenge id from the
 * previous login result, asks for the reader's code, posts that code with the previous session id
 * to the bank, and turns the marker-delimited reply into a login result. Execute drives the path
 * GetTan, then LoginWithTanTask, which calls Post2BankTan and GetResponse. GetResponse in turn
 * fills the e-bill account list through GetAccountIds and writes the reply's message text to a
 * volatile file. A cancelled or missing code ends the session with IspTerminate before any request
 * is sent.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.Login
{
    public class EFinanceTanEntryLoginStep : IStep
    {
        private readonly DialogManager _dialogManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly EFinanceContractDTO _eFinanceContractDto;
        private readonly string _languageCode;
        private readonly string _swCode;
        private readonly string _swVersion;
        private readonly SellazaParams _sellazaParams;
        private readonly IHelperManager _specificPlatform;

        public EFinanceTanEntryLoginStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EFinanceContractDTO eFinanceContractDto, 
            string languageCode, string swCode, string swVersion, SellazaParams sellazaParams, IHelperManager specificPlatform)
        {
            _dialogManager = dialogManager;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _eFinanceContractDto = eFinanceContractDto;
            _languageCode = languageCode;
            _swCode = swCode;
            _swVersion = swVersion;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
        }

        public async Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword, BaseLoginResult lastLoginResult)
        {
            // Only used on the cancel path; when a code is entered, LoginWithTanTask's own result
            // is returned instead.
            BaseLoginResult result = new BaseLoginResult();

            //  Query TAN
            var response = await GetTan(logGuid, contractDetailDto, batchLogDto, batchLogItem, lastLoginResult);
            // A null response from GetTan is treated like a cancel and stops the session.
            if (response == null || response.IsCanceled)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session cancelled by the user.\"", logGuid);
                result.Status = ExeStatus.IspTerminate;
                return result;
            }
            // response.Code is the user's entry, and lastLoginResult still holds the temporary
            // session id that the request must carry.
            return await LoginWithTanTask(logGuid, contractDetailDto, response.Code, lastLoginResult);
        }

        private async Task<BaseLoginResult> LoginWithTanTask(string logGuid, ContractDetailDTO contractDetailDto, string code, BaseLoginResult lastLoginMessage)
        {
            // Holding the captured exception lets the fatal log be awaited after the try/catch,
            // with the original exception object.
            ExceptionDispatchInfo capturedException = null;
            

            var res = new BaseLoginResult();

            try
            {
                string xmlRes = await Post2BankTan(logGuid, contractDetailDto.Number,
                    code, lastLoginMessage);

                // GetResponse always returns an object with Result set, so the switch below can
                // read ResultCode directly.
                res = GetResponse(xmlRes);

                // The switch overrides any Status that GetResponse set, and only 0 continues. A
                // value of -1, the parser's 99 and any other code all become IspError. For
                // example, a page without an error-number marker gives 99 and therefore IspError.
                switch (res.Result.ResultCode)
                {

                    case 0:
                        res.Status = ExeStatus.IspContinue;
                        break;
                    case -1:
                        //  Optical FlickerCode problem
                        res.Status = ExeStatus.IspError;
                        break;
                    default:
                        res.Status = ExeStatus.IspError;
                        break;
                }
            }
            catch (Exception exception)
            {
                capturedException = ExceptionDispatchInfo.Capture(exception);
                // On an exception Status is not set here, and callers see ResultCode -1 with the
                // exception message, the same code as the reader-problem case above.
                res.Result = new Result()
                {
                    ResultCode = -1,
                    ResultDescription = $"LogGuid = \"{logGuid}\" Exception in SellazaLoginCode.LoginWithTanTask: Message = \"{exception.Message}\""
                };
            }

            if (capturedException != null)
            {
                if (capturedException.SourceException != null)
                {
                    await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginCode.LoginWithTanTask: ", logGuid);
                }
            }

            return res;
        }

        private async Task<string> Post2BankTan(string logGuid, string number, string code, BaseLoginResult lastLoginMessage)
        {
            string zugang = "https://" + "e-finance.postfinance.ch" + "/ef/secure/fsw/onl_kdl_sess.sw_login_b";
            // The passcode and the temporary session id from the previous login step travel in the
            // query string, and the request body is left empty.
            string loginString = zugang + "?p_passcode=" + code + "&p_sess_temp_id=" + lastLoginMessage.SessionId;

            // The logged variant replaces the passcode with a fixed mask so the entered code does
            // not reach the log.
            string logString = zugang + "?p_passcode=" + "xxxx" + "&p_sess_temp_id=" + lastLoginMessage.SessionId;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                logGuid, _sellazaParams.HttpProxy, _sellazaParams.HttpProxyUser, _sellazaParams.UserAgent ?? string.Empty, logString);

            System.Net.ICredentials proxyCredentials = null;

            // Proxy credentials are sent only when a proxy user is configured. An empty or null
            // user leaves them null.
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                proxyCredentials = new System.Net.NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }

            // The same single-byte Latin-1 encoding is used for the request and for decoding the
            // reply.
            var encoding = Encoding.GetEncoding("ISO-8859-1");

            // A null timeout, an empty content type and an empty message are passed to the
            // platform request as they are.
            int? timeout = null;
            string contentType = string.Empty;
            string xmlMessage = string.Empty;
            var xHttpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = loginString,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                Timeout = timeout,
                UserAgent = _sellazaParams.UserAgent, 
                ContentType = contentType,
                Message = xmlMessage,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };
            var xResponse = await _specificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xResponse?.XmlData ?? string.Empty);
            // A null response or null XmlData becomes an empty string, so callers always get a
            // non-null string.
            return xResponse?.XmlData ?? string.Empty;
        }

        private BaseLoginResult GetResponse(string xmlRes)
        {
            // Parsing order matters. The error number is read first, then the message, session id
            // and account count, and the account-count checks can overwrite an earlier nonzero
            // bank code with 99.
            var response = new EFinanaceLoginResult()
            {
                Result = new Result()
            };
            //  Pruefung auf Errornumber 
            var iErrorCode = StringUtil.ExtractSubString(xmlRes, "BEGIN_ERROR_NUMB", "END_ERROR_NUMB",0);
            // A missing or empty error number means the page is not a login reply, so parsing
            // stops with 99.
            if (string.IsNullOrEmpty(iErrorCode))
            {
                response.Result.ResultCode = 99; //SELLAZA_WRONG_RESPONSE;
                response.Result.ResultDescription =
                    "Unexpected page received! <ErrorCode>";
                return response;
            }

            if (!int.TryParse(iErrorCode, out var iIErrCode))
            {
                response.Result.ResultCode = 99; //SELLAZA_WRONG_RESPONSE;
                response.Result.ResultDescription ="Unexpected page received! <ErrorCode> Not an integer.";
                return response;
            }

            response.Result.ResultCode = iIErrCode;
            // A nonzero bank code does not stop parsing, so the message, session id and accounts
            // are still read. For example, code 3 with a valid account count stays 3 and carries
            // the bank's error text.
            if (response.Result.ResultCode != 0)
            {
                response.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, "BEGIN_ERROR_MSG", "END_ERROR_MSG", 0);
                if (string.IsNullOrWhiteSpace(response.Result.ResultDescription))
                {
                    response.Result.ResultDescription = "unknown error. (default error text)";
                }
                response.Status = ExeStatus.IspError;
            }

            response.Data = StringUtil.ExtractSubString(xmlRes, "BEGIN_MSG", "END_MSG", 0);
            // Carriage returns and line feeds are stripped so the session id can be placed in a
            // later request's query string as it is.
            response.SessionId = StringUtil.ExtractSubString(xmlRes, "BEGIN_SESS_ID", "END_SESS_ID", 0).Replace("\r","").Replace("\n","");
            var numberOfEbillAccounts = StringUtil.ExtractSubString(xmlRes, "BEGIN_NBR_OF_EBILL_ACCOUNTS", "END_NBR_OF_EBILL_ACCOUNTS", 0);
            
            // This check also runs after a nonzero bank code and then replaces that code and its
            // text with 99.
            if (string.IsNullOrEmpty(numberOfEbillAccounts))
            {
                //  Bad page no EBillAccounts
                response.Result.ResultCode = 99; //SELLAZA_WRONG_RESPONSE;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode>";
                return response;
            }

            if (!int.TryParse(numberOfEbillAccounts, out var iNumberOfEbillAccounts))
            {
                response.Result.ResultCode = 99;
                response.Result.ResultDescription ="Unexpected page received! <ErrorCode> Not an integer.";
                return response;
            }

            GetAccountIds(xmlRes, response, iNumberOfEbillAccounts);
            // The message text is written only when the account count parsed, because every early
            // return above skips this write.
            _specificPlatform.FileManager.Write("Volatile.Txt.EFINMSG.TXT", response.Data);
            return response;
        }

        /// <summary>
        /// Reads up to numerOfAccounts id/name pairs, so EBillAccounts can hold fewer entries than
        /// NumberOfEbillAccounts. A zero or negative count gives an empty list.
        /// </summary>
        private static void GetAccountIds(string xmlRes, EFinanaceLoginResult res, int numerOfAccounts)
        {
            res.NumberOfEbillAccounts = numerOfAccounts;

            res.EBillAccounts = new System.Collections.Generic.List<EFinanceEBillAccountData>();
            int counter = 0;
            var readPosition = 0;
            for (; counter < numerOfAccounts; counter++)
            {
                // readPosition points at the current account's id marker; extraction below
                // starts there.
                readPosition = xmlRes.IndexOf("BEGIN_EBILL_ACCOUNT_ID", readPosition, StringComparison.Ordinal);
                // Stops at the first missing marker or blank id or name, and keeps the accounts
                // already added.
                if(readPosition < 0) break;
                // Because extraction starts at the current marker, each entry gets its own
                // account's id and name.
                var accountId = StringUtil.ExtractSubString(xmlRes, "BEGIN_EBILL_ACCOUNT_ID", "END_EBILL_ACCOUNT_ID", readPosition);
                if(string.IsNullOrWhiteSpace(accountId)) break;
                var accountName = StringUtil.ExtractSubString(xmlRes, "BEGIN_EBILL_ACCOUNT_NAME", "END_EBILL_ACCOUNT_NAME", readPosition);
                if (string.IsNullOrWhiteSpace(accountName)) break;
                res.EBillAccounts.Add(new EFinanceEBillAccountData()
                {
                    AccountId = accountId.Trim(),
                    AccountName = accountName.Trim()
                });
                // Moving past the marker makes the next IndexOf find the following account. With
                // markers at 100 and 300, the position becomes 122 after the first account, and
                // the next search lands on 300.
                readPosition += "BEGIN_EBILL_ACCOUNT_ID".Length;
            }
        }

        private async Task<CodeResponse> GetTan(string logGuid, ContractDetailDTO contractDetail, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, BaseLoginResult loginResult)
        {
            // The challenge id from the previous step is shown so the user can enter it into the
            // reader and type back the resulting code.
            var text4User = $"Eingabe für Lesegerät: '{loginResult.ChellangeId}'. Bitte geben Sie den Code ein.";


            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered SellazaLoginCode.GetCodeTask", logGuid);

            // Asks with QuestionType.MatrixTan and an empty Guid. The answer is returned
            // unchanged, even when it is null or cancelled, and Execute decides what happens next.
            var response = await _dialogManager.GetCodeTask(QuestionType.MatrixTan, contractDetail, batchLog, text4User, Guid.Empty);

            if (response == null)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"TAN / CODE not received!\"", logGuid);
            }
            else if (response.IsCanceled)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session canceled by the user!\"", logGuid);
            }

            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit SellazaLoginCode.GetCodeTask", logGuid);

            return response;
        }
    }
}
