/*
 * Retrieves a bank customer's account list and account statements over OFX: request objects are
 * serialized to UTF-8 XML, posted through the platform HTTP client with TLS 1.2 requested, and the
 * XML reply is deserialized and reduced to a Result code. GetAccounts and GetTransactions are the
 * public entry points, and both increment the TransactionIdCounter held in the shared
 * SessionSharedData before building a transaction id. Transport exceptions are caught and turned
 * into ResultCode 99; missing reply elements also give 99, and otherwise the OFX status code is
 * returned. For most session types, statement start dates are kept per account in an ini file, and
 * the stored day is advanced only after a download returns code 0.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using System.Net;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211
{
    /// <summary>
    /// Each public call builds one OFX request, posts it and interprets the reply; the only state
    /// carried between calls is in the shared session data and the ini file.
    /// </summary>
    public class AccountManager : BriritorBase
    {
        /// <summary>
        /// Shared with other users of the same session; its TransactionIdCounter is incremented
        /// before every request this class builds.
        /// </summary>
        private SessionSharedData _sharedData;
        /// <summary>
        /// Passed into every account-info and statement request; the constructor guarantees it is
        /// not null or empty.
        /// </summary>
        private string _contractNumber;
        /// <summary>
        /// Connection settings for both Post2Bank overloads; RedirectUrl takes precedence over Url
        /// whenever it is non-empty.
        /// </summary>
        private BriritorOfxParams _briritorOfxParams;

        public AccountManager(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform,
            IValnerelLogManager valnerelLogger, LogType logType, string contractNumber,
            SessionSharedData sharedData, BriritorOfxParams briritorOfxParams)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            // The checks throw a plain Exception, so after construction all three fields are
            // usable without further null tests.
            if (sharedData == null)
            {
                throw new Exception("SessionSharedData is NULL!");
            }

            if (briritorOfxParams == null)
            {
                throw new Exception("BriritorOfxParams is NULL!");
            }

            if (string.IsNullOrEmpty(contractNumber))
            {
                throw new Exception("ContractNumber is NULL or empty!");
            }

            _sharedData = sharedData;
            _contractNumber = contractNumber;
            _briritorOfxParams = briritorOfxParams;
        }

        /// <summary>
        /// Runs build request, post, deserialize and evaluate in order, and stops after the post if
        /// transport failed; Data is filled only when the overall code is 0 and the reply lists
        /// accounts.
        /// </summary>
        public async Task<DataResult<List<AccountInfo>>> GetAccounts()
        {
            // Passed to the deserializer so its failure log can be matched to this call; the entry
            // and exit log lines here do not include it.
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, "Entered AccountManager.GetAccounts: ContractNumber = \"{0}\"",
                _contractNumber);

            //1. Create OFX request
            _sharedData.TransactionIdCounter++;
            // The counter is bumped first, so the id is built from the new value: a counter of 4
            // becomes 5 and GetTransactionId(5) is used.
            string trnUid = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);
            // Local time formatted to seconds, e.g. 20200815093000.
            string dtClientUtc = DateTime.Now.ToString("yyyyMMddHHmmss");
            OfxAccountInfoRequest ofxAccountInfoRequest = new OfxAccountInfoRequest(
                _contractNumber, _briritorOfxParams, false, trnUid, dtClientUtc);

            //2. Get acconts from bank
            CommResponse commResponse = await GetAccountsFromBank(logGuid, ofxAccountInfoRequest);

            DataResult<List<AccountInfo>> res = new DataResult<List<AccountInfo>>();
            // Covers the 99 that GetAccountsFromBank sets when Post2Bank throws; the exit log
            // below is skipped on this path.
            if (commResponse.Result.ResultCode != 0)
            {
                //Example: GetAccounts failed because of communication exception
                res.Result = commResponse.Result;
                res.Data = null;
                return res;
            }

            //3. Deserialize response data into a strongly typed structure
            OfxAccountInfoResponse accounts = await DeserializeOfxAccountInfoResponse(logGuid, commResponse.Data);

            // A null deserialization result reaches GetOfxResult, which reports it as 99, so the
            // chain below is only read after that method returned 0.
            res.Result = GetOfxResult(accounts);
            // GetOfxResult returns 0 only after confirming SignUpMsgRsV1 and AcctInfoTrnRs are
            // present, so with the short-circuit only AcctInfoRs still needs a null test.
            if (res.Result.ResultCode == 0 && accounts.SignUpMsgRsV1.AcctInfoTrnRs.AcctInfoRs != null)
            {
                res.Data = accounts.SignUpMsgRsV1.AcctInfoTrnRs.AcctInfoRs.Accounts;
            }

            // Reached on every path except the early return for a transport failure.
            await ValnerelLogger.DebugTask(LogType, "Exit AccountManager.GetAccounts");
            return res;
        }

        /// <summary>
        /// Chooses the date range by session type, downloads one CHECKING statement for the given
        /// bank and account, and returns whatever DoAccountStatementDownload produced.
        /// </summary>
        public async Task<AccountStatementResult> GetTransactions(SessionTypeDTO sessionTypeDto, 
            string accountId, string bankId)
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType, 
                "LogGuid = \"{0}\" Entered AccountManager.GetAccountStatementTask: accountId = \"{1}\" bankId = \"{2}\"",
                logGuid, accountId, bankId);

            //1. Request preparation
            _sharedData.TransactionIdCounter++;
            // Same counter rule as in GetAccounts: the incremented value feeds the transaction id.
            string trnUid = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);
            AccountStatementResult response;
            // For session types 218 and 220 the range is the current day only, and the ini file is
            // neither read nor written.
            if (((int)sessionTypeDto) == 218 ||
                ((int)sessionTypeDto) == 220)
            {
                // Used as both start and end date, e.g. 20200815 to 20200815.
                string dtTo = DateTime.Now.ToString("yyyyMMdd");
                OfxAccountStatementRequest request = new OfxAccountStatementRequest(
                        accountId, bankId, "CHECKING", trnUid,
                        _contractNumber, dtTo, dtTo, "Y", _briritorOfxParams, false);
                response = await DoAccountStatementDownload(logGuid, request);
            }
            else
            {
                //Please note: (|) "The value of the till date is always the last day/D-1"
                //E.g. - 2020 08 14
                DateTime yesterday = DateTime.Now.AddDays(-1);
                //Please note: The OFX system currently can't handle statement requests for periods greater than one year 
                //we should only request one year of data when we initially create the OFX profile. At a time when no records were loaded in the archive.  
                //Request for an initial period is from time X to yesterday
                //And after subsequent batch jobs the call for statement is from yesterday to yesterday.
                DateTime from = yesterday.AddYears(-1);
                // Fallback start when the ini has no LastDay; with yesterday = 20200814 this is
                // 20190814.
                string dtFromDefault = from.ToString("yyyyMMdd");
                // One ini section per bank and account pair, e.g. bankId 123 and accountId 456
                // give "B123_K456".
                string section = $"B{bankId}_K{accountId}";
                // LastDay is kept per account in section "B{bankId}_K{accountId}" of
                // BriritorPhoenix.Ini, which is resolved against the working directory. When the key is
                // missing, the start date defaults to one year before yesterday. For example, a
                // run on 2020 08 15 gives yesterday = 20200814 and a default start of 20190814.
                string dtFrom = SpecificPlatform.ConfigManager.GetProfileValue(section, "LastDay", dtFromDefault, ".\\BriritorPhoenix.Ini");

                // The end date is always yesterday; the start is the stored LastDay, or the
                // one-year default when none is stored.
                OfxAccountStatementRequest request = new OfxAccountStatementRequest(
                        accountId, bankId, "CHECKING", trnUid,
                        _contractNumber, dtFrom, yesterday.ToString("yyyyMMdd"), "Y", _briritorOfxParams, false);
                response = await DoAccountStatementDownload(logGuid, request);
                // A failed download leaves LastDay untouched, so the next run asks again from the
                // same start date instead of skipping days.
                if (response.Result.ResultCode == 0)
                {
                    //This parameter dictates the starting date for every call, default starting date is one year before yesterday
                    SpecificPlatform.ConfigManager.WriteProfileValue(section, "LastDay", yesterday.ToString("yyyyMMdd"), 
                        ".\\BriritorPhoenix.Ini");
                }
            }

            // Both branches reach this exit log, since neither returns early.
            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit AccountManager.GetAccountStatementTask", logGuid);
            return response;
        }

        /// <summary>
        /// Walks the account-info reply top-down and stops at the first missing element, returning
        /// 99 with the missing tag path; a non-zero sign-on code is returned as is, otherwise the
        /// result is the ACCTINFOTRNRS status.
        /// </summary>
        private Result GetOfxResult(OfxAccountInfoResponse accounts)
        {
            Result res = new Result();

            // Null arrives here when DeserializeOfxAccountInfoResponse caught an exception.
            if (accounts == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<OFX>) - Not possible to deserialize response";
                return res;
            }

            if (accounts.SignOnMsgsRsqV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1>)";
                return res;
            }

            if (accounts.SignUpMsgRsV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNUPMSGSRSV1>)";
                return res;
            }

            if (accounts.SignOnMsgsRsqV1.SignOnResponse == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SONRS>)";
                return res;
            }

            if (accounts.SignOnMsgsRsqV1.SignOnResponse.Status == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SONRS><STATUS>)";
                return res;
            }

            int parsedInt = 0;
            // A missing or non-numeric code string makes TryParse fail and gives 99.
            if (!int.TryParse(accounts.SignOnMsgsRsqV1.SignOnResponse.Status.Code, out parsedInt))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SONRS><STATUS><CODE>) - Not an integer.";
                return res;
            }

            // A sign-on rejection wins over the account-info status, which is not examined at all
            // in that case.
            if (parsedInt != 0)
            {
                res.ResultCode = parsedInt;
                // Severity is prefixed only when present: Severity "ERROR" with Message "Bad
                // login" gives "ERROR: Bad login"; an empty Severity leaves just the message.
                res.ResultDescription = 
                    (string.IsNullOrEmpty(accounts.SignOnMsgsRsqV1.SignOnResponse.Status.Severity) ? string.Empty : accounts.SignOnMsgsRsqV1.SignOnResponse.Status.Severity + ": ") +
                    accounts.SignOnMsgsRsqV1.SignOnResponse.Status.Message;
                return res;
            }

            if (accounts.SignUpMsgRsV1.AcctInfoTrnRs == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNUPMSGSRSV1><ACCTINFOTRNRS>)";
                return res;
            }

            if (accounts.SignUpMsgRsV1.AcctInfoTrnRs.Status == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNUPMSGSRSV1><ACCTINFOTRNRS><STATUS>)";
                return res;
            }

            if (!int.TryParse(accounts.SignUpMsgRsV1.AcctInfoTrnRs.Status.Code, out parsedInt))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNUPMSGSRSV1><ACCTINFOTRNRS><STATUS><CODE>) - Not integer.";
                return res;
            }

            //Example: AcctInfoRq can can consist of multiple transactions, but in our case only one transaction is present 
            res.ResultCode = parsedInt;
            // Set even when the code is 0, so a successful reply with Severity "INFO" still
            // carries "INFO: " plus its message.
            res.ResultDescription =
                (string.IsNullOrEmpty(accounts.SignUpMsgRsV1.AcctInfoTrnRs.Status.Severity) ? string.Empty : accounts.SignUpMsgRsV1.AcctInfoTrnRs.Status.Severity + ": ") +
                accounts.SignUpMsgRsV1.AcctInfoTrnRs.Status.Message;
            return res;
        }

        /// <summary>
        /// Deserializes the account-info response of the bank
        /// </summary>
        /// <param name="logGuid"></param>
        private async Task<OfxAccountInfoResponse> DeserializeOfxAccountInfoResponse(string logGuid, string xmlResponse)
        {
            // Stays null when XmlUtil throws; the exception is logged but never rethrown, and the
            // null is later reported as 99 by GetOfxResult.
            OfxAccountInfoResponse resp = null;

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            ExceptionDispatchInfo capturedException = null;
            // Unlike the statement deserializer there is no empty-input check here, so an empty
            // reply body is handed to XmlUtil as is.
            try
            {
                resp = XmlUtil.Deserialize<OfxAccountInfoResponse>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);
            }

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            if (capturedException != null && capturedException.SourceException != null)
            {
                // Logging happens after the catch block because the logger call is awaited; the
                // logGuid ties this entry to the calling GetAccounts.
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Not possible to deserialize response!", logGuid);
            }

            return resp;
        }

        /// <summary>
        /// Request GetAccounts from bank
        /// </summary>
        /// <param name="logGuid"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<CommResponse> GetAccountsFromBank(string logGuid, OfxAccountInfoRequest request)
        {
            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            ExceptionDispatchInfo capturedException = null;

            // Starts as success, so the normal path only needs to store the data; the catch
            // replaces the whole Result on failure.
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                // Any exception from serialization, logging or the HTTP post lands in the catch
                // below.
                res.Data = await Post2Bank(logGuid, request);
            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);

                res.Result = new Result();
                // A transport or serialization failure gets the same code 99 that GetOfxResult
                // uses for unreadable replies, so callers cannot tell them apart by code alone.
                res.Result.ResultCode = 99;
                res.Result.ResultDescription =
                    string.Format("Exception in AccountManager.GetAccounts: Message = \"{0}\"",
                    exc.Message);
            }

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            if (capturedException != null && capturedException.SourceException != null)
            {
                // The exception is logged but not rethrown; the caller learns of it only through
                // the 99 in the returned Result.
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "Exception in AccountManager.GetAccounts: ");
            }

            return res;
        }

        /// <summary>
        /// Account-info overload: serializes the request, logs the target with the body masked,
        /// posts it and returns the raw reply body, or an empty string when no response object
        /// comes back.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid, OfxAccountInfoRequest request)
        {
            string httpBody = XmlUtil.Serialize(request, Encoding.UTF8);
            // The request body holds the sign-on element, so it is logged masked; empty stays empty.
            await ValnerelLogger.InfoTask(LogType,
                 "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" UserAgent = \"{3}\" RequestMessage = \"{4}\"",
                 string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                 _briritorOfxParams.HttpProxy ?? string.Empty, 
                 _briritorOfxParams.HttpProxyUser ?? string.Empty, 
                 _briritorOfxParams.UserAgent ?? string.Empty,  
                 string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            // Proxy credentials are built only when a proxy user is configured; otherwise the
            // proxy, if any, is used without credentials.
            ICredentials proxyCreds = null;
            if (!string.IsNullOrEmpty(_briritorOfxParams.HttpProxyUser))
            {
                proxyCreds = new NetworkCredential(_briritorOfxParams.HttpProxyUser, _briritorOfxParams.HttpProxyPassword);
            }

            // Redirects are not followed automatically, and Timeout is left null for the platform
            // client to handle.
            XHttpWebRequestPar XHttpWebRequestPar =
                        new XHttpWebRequestPar
                        {
                            Method = HttpMethod.Post,
                            ProxyUrl = _briritorOfxParams.HttpProxy,
                            ProxyCredentials = proxyCreds,
                            AllowAutoRedirect = false,
                            Url = string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                            Timeout = null,
                            ContentType = "application/x-ofx",
                            RequestEncoding = Encoding.UTF8,
                            ResponseEncoding = Encoding.UTF8,
                            UserAgent = _briritorOfxParams.UserAgent,
                            Message = httpBody,
                            TlsVersion = "tls1.2"
                        };

            // Exceptions from the post propagate to GetAccountsFromBank, which converts them into
            // code 99.
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(XHttpWebRequestPar);
            await ValnerelLogger.InfoTask(LogType,
                "RedirectUrl = \"{0}\" Response = \"{1}\"",
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.XmlData : string.Empty);

            // An empty string for a missing response still goes on to deserialization, where
            // failure yields null and then code 99.
            return xResponse != null ? xResponse.XmlData : string.Empty;
        }

        /// <summary>
        /// Request GetAccountStatement from bank
        /// </summary>
        /// <param name="logGuid"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<AccountStatementResult> DoAccountStatementDownload(string logGuid, OfxAccountStatementRequest request)
        {
            // Connects the transport, deserialization and evaluation steps for statements;
            // OfxAccountStatementResponse stays unset when the post failed.
            AccountStatementResult accountStatementResult = new AccountStatementResult();

            //Get response from bank
            CommResponse getAccountStatementTaskCommResp = await GetAccountStatementTask(logGuid, request);
            accountStatementResult.Result = getAccountStatementTaskCommResp.Result;
            // A non-zero code here can only be the 99 set by GetAccountStatementTask after an
            // exception.
            if (getAccountStatementTaskCommResp.Result.ResultCode != 0)
            {
                return accountStatementResult;
            }

            //De-serialize response
            accountStatementResult.OfxAccountStatementResponse = await DeserializeOfxAccountStatementResponse(logGuid, getAccountStatementTaskCommResp.Data);
            // Replaces the transport result, so a successful post with an unreadable or refused
            // reply ends with GetResult's code.
            accountStatementResult.Result = GetResult(accountStatementResult.OfxAccountStatementResponse);
            return accountStatementResult;
        }

        /// <summary>
        /// For statements the sign-on status is checked, then the status of each statement
        /// transaction inside BANKMSGSRSV1. Code 99 means the structure could not be read.
        /// </summary>
        private Result GetResult(OfxAccountStatementResponse response)
        {
            // Differs from GetOfxResult in that a failed sign-on does not return at once; the
            // transaction loop then skips every entry because ResultCode is already non-zero.
            Result res = new Result();

            if(response == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<OFX>) - Not possible to deserialize response";
                return res;
            }

            if (response.SignOnMsgsRsV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1>)";
                return res;
            }

            // Checked before the sign-on details, so a missing BANKMSGSRSV1 gives 99 even when the
            // sign-on itself would have failed.
            if (response.BankMsgsRsV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BANKMSGSRSV1>)";
                return res;
            }

            if (response.SignOnMsgsRsV1.SignOnResponse == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS>)";
                return res;
            }

            if (response.SignOnMsgsRsV1.SignOnResponse.Status == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS>)";
                return res;
            }

            int parsedInt = 0;
            if (!int.TryParse(response.SignOnMsgsRsV1.SignOnResponse.Status.Code, out parsedInt))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS><CODE>) - Not an integer.";
                return res;
            }

            // Stored before the loop, and the loop reads it to decide whether statement statuses
            // are examined at all.
            res.ResultCode = parsedInt;
            if (parsedInt != 0)
            {
                res.ResultDescription = 
                    (string.IsNullOrEmpty(response.SignOnMsgsRsV1.SignOnResponse.Status.Severity) ? string.Empty : response.SignOnMsgsRsV1.SignOnResponse.Status.Severity + ": ") +
                    response.SignOnMsgsRsV1.SignOnResponse.Status.Message;
            }

            // After a successful sign-on the first statement transaction whose code is not 0 gives
            // the result (99 when the code is not an integer), so a refused range is not taken as
            // downloaded.
            foreach (StatementTransactionResponse trnRs in response.BankMsgsRsV1.StmtTrnRsList ?? new List<StatementTransactionResponse>())
            {
                // Trace for codes "0", "2000", "3000": the first is skipped as parsed 0, the
                // second sets 2000, and the third is skipped because ResultCode is no longer 0; a
                // null Status is skipped, and a null list leaves the sign-on code alone.
                if (res.ResultCode != 0 || trnRs.Status == null || (int.TryParse(trnRs.Status.Code, out parsedInt) && parsedInt == 0)) continue;
                // A failed TryParse leaves parsedInt at 0, which is why a non-numeric code turns
                // into 99 here.
                res.ResultCode = parsedInt != 0 ? parsedInt : 99;
                res.ResultDescription = (string.IsNullOrEmpty(trnRs.Status.Severity) ? string.Empty : trnRs.Status.Severity + ": ") + trnRs.Status.Message;
            }

            return res;
        }

        /// <summary>
        /// Deserializes the statement response of the bank
        /// </summary>
        /// <param name="logGuid"></param>
        private async Task<OfxAccountStatementResponse> DeserializeOfxAccountStatementResponse(string logGuid, string xmlResponse)
        {
            // Null covers both an empty reply and a failed parse; GetResult reports either as 99
            // with the OFX-level description.
            OfxAccountStatementResponse resp = null;

            // An empty body, such as the string Post2Bank returns for a missing response, returns
            // null without calling XmlUtil.
            if (string.IsNullOrEmpty(xmlResponse))
            {
                return null;
            }

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            ExceptionDispatchInfo capturedException = null;
            try
            {
                resp = XmlUtil.Deserialize<OfxAccountStatementResponse>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);
            }

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            if (capturedException != null && capturedException.SourceException != null)
            {
                // As with account info, the exception is logged and swallowed, and the null return
                // carries the failure onward.
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Not possible to deserialize response!", logGuid);
            }

            return resp;
        }

        /// <summary>
        /// Request statements from bank
        /// </summary>
        /// <param name="logGuid"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<CommResponse> GetAccountStatementTask(string logGuid, OfxAccountStatementRequest request)
        {
            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            ExceptionDispatchInfo capturedException = null;

            // Same pattern as GetAccountsFromBank: success by default, replaced by code 99 on
            // exception; the description also carries the logGuid.
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                res.Data = await Post2Bank(logGuid, request);
            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);

                res.Result = new Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription =
                    string.Format("LogGuid = \"{0}\" Exception in AccountManager.GetAccountStatement: Message = \"{1}\"",
                    logGuid, exc.Message);
            }

            //NOTE: Couldn't use: try...await...catch...finally, so it is implemented this way
            if (capturedException != null && capturedException.SourceException != null)
            {
                // Not rethrown; DoAccountStatementDownload sees only the 99 and returns before
                // deserialization.
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Exception in AccountManager.GetAccountStatement: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Request data from bank
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<string> Post2Bank(string logGuid, OfxAccountStatementRequest request)
        {
            //Get response from bank
            string httpBody = XmlUtil.Serialize(request, Encoding.UTF8);
            // Picked by overload resolution for OfxAccountStatementRequest arguments; this log
            // line includes the logGuid, omits the user agent and passes the proxy values without
            // null substitution, and masks the body like the other overload.
            await ValnerelLogger.InfoTask(LogType,
                "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" HttpProxyUser = \"{3}\" RequestMessage = \"{4}\"",
                logGuid,
                string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser,
                string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            // The statement post sends no proxy credentials and always uses the fixed
            // BriritorOfxConstants user agent, whatever UserAgent is configured.
            XHttpWebRequestPar XHttpWebRequestPar =
                        new XHttpWebRequestPar
                        {
                            Method = HttpMethod.Post,
                            AllowAutoRedirect = false,
                            Url = string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                            ProxyUrl = _briritorOfxParams.HttpProxy,
                            Timeout = null,
                            ContentType = "application/x-ofx",
                            //Example: ofx format as HTTP-Body
                            Message = httpBody,
                            RequestEncoding = Encoding.UTF8,
                            ResponseEncoding = Encoding.UTF8,
                            UserAgent = BriritorOfxConstants.USER_AGENT,
                            TlsVersion = "tls1.2"
                        };

            // Exceptions propagate to GetAccountStatementTask, which turns them into code 99.
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(XHttpWebRequestPar);

            await ValnerelLogger.InfoTask(LogType,
                "LogGuid = \"{0}\" RedirectUrl = \"{1}\" XmlResponse = \"{2}\"",
                logGuid,
                xResponse != null ? xResponse.RedirectUrl : string.Empty,
                xResponse != null ? xResponse.XmlData : string.Empty);

            // A missing response becomes an empty string, which the statement deserializer turns
            // into null and GetResult into 99.
            return xResponse == null ? string.Empty : xResponse.XmlData;
        }
    }
}
