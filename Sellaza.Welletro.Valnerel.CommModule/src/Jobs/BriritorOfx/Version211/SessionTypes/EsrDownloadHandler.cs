/*
 * Downloads ESR files from a bank over OFX and writes them out as one file. For each configured
 * account it posts a file-list request and checks the OFX status of the reply. It then posts one
 * download request for each listed file id, base64-decodes each payload and turns it into text.
 * All downloaded texts are joined into a single file through FileManager, which then confirms that
 * file. Every request takes its transaction id from the session's shared counter. A problem with
 * an account stops the whole run, while a problem with a single file is only logged and that file
 * is skipped.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Result = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Result;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes
{
    /// <summary>
    /// Session handler for the ESR download step. ExecuteTask is its entry point, and all other
    /// methods are private helpers of DoDownloadTask.
    /// </summary>
    public class EsrDownloadHandler : BriritorBase, ISessionHandler
    {
        #region members

        private string _contractNumber;
        private readonly FileManager _fileManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private BriritorOfxParams _briritorOfxParams;
        /// <summary>
        /// Session state shared with the caller; this handler increments its TransactionIdCounter
        /// once before every bank request.
        /// </summary>
        private SessionSharedData _sharedData;
        /// <summary>
        /// Accounts to query, in order; DoDownloadTask rejects null and empty lists before any
        /// request is sent.
        /// </summary>
        private List<AccountInfo> _accounts;

        /// <summary>
        /// Always false, so this handler never asks for the session to be marked inactive.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }

        #endregion

        #region constructors

        public EsrDownloadHandler(IValnerelIntraService valnerelIntraService,
            IHelperManager specificPlatform,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            BriritorOfxParams briritorOfxParams,
            SessionSharedData sharedData,
            string contractNumber,
            List<AccountInfo> accounts)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _valnerelLogger = valnerelLogger;
            // Built from the same dependencies as the base class; used only at the end, to create,
            // write and confirm the output file.
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _briritorOfxParams = briritorOfxParams;
            _sharedData = sharedData;
            _accounts = accounts;
            _contractNumber = contractNumber;
        }

        #endregion

        #region methods

        /// <summary>
        /// Executes a DownloadCmd.
        /// </summary>
        /// <returns></returns>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The download work runs inside the base class's ExecuteHandledTask, which is given a
            // label and the logger; whatever that returns is passed on to the caller.
            return await ExecuteHandledTask(async () => await DoDownloadTask(logGuid, contractDetail, batchLogItem), "EsrDownloadHandler.ExecuteTask", _valnerelLogger, _logType);
        }

        private async Task<ExeResult> DoDownloadTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            //Request EBESRDL

            ExeResult res = new ExeResult();
            // IspContinue with code 0 is the success outcome; every early return below overwrites
            // these values.
            res.Status = ExeStatus.IspContinue;
            res.Result.ResultCode = 0;
            if (_accounts == null)
            {
                res.Status = ExeStatus.IspError;
                res.Result.ResultCode = 1;
                // Uses += so the text is appended to whatever description the new ExeResult starts
                // with, unlike the empty-list case, which replaces it.
                res.Result.ResultDescription += "No AccountList found.";
                return res;
            }

            if (_accounts.Count == 0)
            {
                res.Status = ExeStatus.IspError;
                res.Result.ResultCode = 1;
                // Replaces the description and includes logGuid so the log line can be matched to
                // the run.
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" AccountList is empty!", logGuid);
                return res;
            }

            // Holds one list response per account whose list call and OFX status both succeeded;
            // accounts with a non-zero OFX status add nothing.
            var lists4AllAcc = new List<BriritorBesrListResponse>();
            foreach (var account in _accounts)
            {
                // An account without BANKACCTFROM stops the whole run with IspError and code 1,
                // and this text is added to the description. Lists gathered for earlier accounts
                // are dropped.
                if (account.BankAcctInfo == null || account.BankAcctInfo.BankAcctFrom == null)
                {
                    res.Status = ExeStatus.IspError;
                    res.Result.ResultCode = 1;
                    res.Result.ResultDescription += " BANKACCTFROM is NULL.";
                    return res;
                }

                // The counter is incremented before it is read, so with the counter at 4 this
                // request gets the id built from 5. Because the counter lives in shared data, ids
                // continue from any earlier requests in the same session.
                _sharedData.TransactionIdCounter++;
                string transactionId = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);

                // The account type is fixed to "CHECKING"; AcctId and BankId come from the
                // account's BANKACCTFROM, which was checked for null just above.
                var fileListRequest = new OfxBesrFileListRequest(_contractNumber, _briritorOfxParams, false, account.BankAcctInfo.BankAcctFrom.AcctId,
                    account.BankAcctInfo.BankAcctFrom.BankId, "CHECKING", true, false, transactionId);

                var response = await GetBesrFileListFromBankTask(logGuid, fileListRequest);
                // A transport-level failure for any account (including the 99 set when the post
                // throws) ends the whole run with IspFatalError and the bank call's own code, and
                // it is logged as fatal. Lists already gathered are dropped.
                if (response.Result.ResultCode != 0)
                {

                    res.Status = ExeStatus.IspFatalError;
                    res.Result.ResultCode = response.Result.ResultCode;
                    res.Result.ResultDescription = String.Format("GetBesrFileListFromBankTask failed: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId,
                        account.BankAcctInfo.BankAcctFrom.BankId,
                        response.Result.ResultCode,
                        response.Result.ResultDescription);

                    await _valnerelLogger.FatalTask(_logType, "GetBesrFileListFromBankTask failed: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId,
                        account.BankAcctInfo.BankAcctFrom.BankId,
                        response.Result.ResultCode,
                        response.Result.ResultDescription);
                    return res;
                }

                // Deserialization returns null on failure. GetOfxResult turns that into code 99,
                // so a bad reply for one account is only logged as an error and the loop moves on
                // to the next account.
                var ofxBesrFileList = await DeserializeOfxBesrFileListResponse(logGuid, response.Data);
                var ofxResult = GetOfxResult(ofxBesrFileList);
                if (ofxResult.ResultCode != 0)
                {
                    await _valnerelLogger.ErrorTask(_logType, "DeserializeOfxBesrFileListResponse resulted with error: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId,
                        account.BankAcctInfo.BankAcctFrom.BankId,
                        ofxResult.ResultCode, ofxResult.ResultDescription);
                }

                // A code of 0 from GetOfxResult means it has already checked that
                // BriritorBesrMsgsRsV1 and BriritorBesrListTrnRs are not null, so only the list
                // response itself still needs checking here.
                if (ofxResult.ResultCode == 0 && ofxBesrFileList.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.BriritorBesrListRs != null)
                {
                    lists4AllAcc.Add(ofxBesrFileList.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.BriritorBesrListRs);
                }
            }

            // Counts entries across all accounts, and a null list counts as 0. For example, one
            // account with an empty list and one with a null list sum to 0, which gives
            // IspNoMoreData with code 1 before any download request is sent.
            if (lists4AllAcc.Sum(l => l.BriritorBesrInfoList != null ? l.BriritorBesrInfoList.Count : 0) == 0)
            {
                res.Status = ExeStatus.IspNoMoreData;
                res.Result.ResultCode = 1;
                res.Result.ResultDescription = "No data.";
                return res;
            }
           
            var files = new List<string>();

            foreach (var x in lists4AllAcc)
            {
                // Responses with a null entry list can still be in lists4AllAcc, because only the
                // list response itself was checked when it was added.
                if (x.BriritorBesrInfoList == null)
                {
                    continue;
                }

                foreach (BriritorBesrInfo besrInfo in x.BriritorBesrInfoList)
                {
                    // Each file download also takes a fresh value from the shared counter, so the
                    // ids for downloads follow on from those used for the list requests.
                    _sharedData.TransactionIdCounter++;
                    string transactionId = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);

                    var besrDownloadRequest = new OfxBesrDownloadRequest(_contractNumber, _briritorOfxParams, false, besrInfo.BriritorBesrId, transactionId);
                    var fileResponse = await GetBesrFileFromBankTask(logGuid, besrDownloadRequest);
                    // A failed download of one file is logged with its BesrId and skipped. The run
                    // goes on, and the rest of the files can still produce output.
                    if (fileResponse.Result.ResultCode != 0)
                    {
                        await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" GetBesrFileFromBankTask failed for BesrId = \"{1}\": {2} ", logGuid, besrInfo.BriritorBesrId, fileResponse.Result);
                        continue;
                    }

                    var esrFile = await DeserializeOfxBesrFileResponseTask(logGuid, fileResponse.Data);
                    var ofxResult2 = GetOfxResult(esrFile);
                    // A code of 0 means the download transaction and its status were present. The
                    // payload is then read from BriritorBesrDlRs.BriritorBesr as base64.
                    if (ofxResult2.ResultCode == 0)
                    {
                        var contentBytes = Convert.FromBase64String(esrFile.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.BriritorBesrDlRs.BriritorBesr);
                        // The bytes are decoded with the protocol's configured encoding, not
                        // UTF-8, so the text keeps the characters the bank sent.
                        var ebesrContent = Encoding.GetEncoding(BriritorOfxConstants.ENCODING).GetString(contentBytes, 0, contentBytes.Length);

                        // Texts are kept in download order: accounts in list order, and within
                        // each account the order of its file list.
                        files.Add(ebesrContent);
                }
                    else
                    {
                        await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" DeserializeOfxBesrFileResponseTask failed for BesrId = \"{1}\": {2} ", logGuid, besrInfo.BriritorBesrId, ofxResult2);
                    }
                }
            }

            // Reached when files were listed but every download or status check failed, so no
            // output file is created.
            if (files.Count == 0)
            {
                res.Result.ResultCode = 1;
                res.Result.ResultDescription = "No data";
                res.Status = ExeStatus.IspNoMoreData;
                return res;
            }

            // Set before the write so that a successful run reports the count. For example, if 3
            // of 4 listed files were downloaded, it reports "3 ESR files are successfully
            // downloaded".
            res.Result.ResultDescription = $"{files.Count} ESR files are successfully downloaded";

            //download files to pc
            var file = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.FinalizedAndExported);
            // The texts are joined with no separator, so the result is "A" + "B" exactly as
            // received. Any line breaks must already be part of each file's own content.
            var jza = String.Join("", files.ToArray());
            // If the single append fails, the run ends with IspTerminate and code 1097, and the
            // file is not confirmed.
            if (await _fileManager.AppendLineTask(file.FullFilePath, jza ) == false)
{
                res.Result.ResultCode = 1097;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"",
                    logGuid, file.FullFilePath);
                res.Status = ExeStatus.IspTerminate;
                return res;
            }

            // Only the confirmation's description is used, appended after "; ". Its result code
            // does not change the status (IspContinue) or code 0 of the run.
            var confirmRecFileResult = await _fileManager.ConfirmReceivedFile(logGuid, file);
            if (!string.IsNullOrEmpty(confirmRecFileResult.ResultDescription))
            {
            res.Result.ResultDescription += "; " + confirmRecFileResult.ResultDescription;
            }
            return res;
        }

        /// <summary>
        /// Checks the list reply level by level. Each missing element gives code 99 with its path,
        /// and a non-integer status code also gives 99. If the sign-on status is non-zero, that
        /// code is returned as it is. Otherwise the list transaction's status code and text are
        /// returned.
        /// </summary>
        private Result GetOfxResult(OfxBesrFileListResponse response)
        {
            var res = new Result();

            if (response == null)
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

            // TryParse leaves iresult at 0 when it fails, but that case returns 99 at once, so the
            // 0 is never used as a status.
            int iresult = 0;
            if (!Int32.TryParse(response.SignOnMsgsRsV1.SignOnResponse.Status.Code, out iresult))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS><CODE>) - Not an integer.";
                return res;
            }

            res.ResultCode = iresult;
            // The description is "Severity: Message" when Severity is set, for example "ERROR:
            // Invalid user", and only the message when it is empty. It is built even for code 0.
            res.ResultDescription = (String.IsNullOrEmpty(response.SignOnMsgsRsV1.SignOnResponse.Status.Severity) ?
                String.Empty :
                response.SignOnMsgsRsV1.SignOnResponse.Status.Severity + ": ") + response.SignOnMsgsRsV1.SignOnResponse.Status.Message;
            // A sign-on failure returns before the transaction part is read, so the caller sees
            // the sign-on code and text.
            if (iresult != 0)
            {
                return res;
            }

            if (response.BriritorBesrMsgsRsV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1>)";
                return res;
            }

            if (response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRLISTTRNRS>)";
                return res;
            }

            if (response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.Status == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRLISTTRNRS><STATUS>)";
                return res;
            }

            if (!Int32.TryParse(response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.Status.Code, out iresult))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRLISTTRNRS><STATUS><CODE>) - Not integer.";
                return res;
            }

            // The transaction status overwrites the sign-on result; the sign-on text is kept only
            // when the sign-on code is non-zero.
            res.ResultCode = iresult;
            res.ResultDescription = (String.IsNullOrEmpty(response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.Status.Severity) ?
                String.Empty :
                response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.Status.Severity + ": ") + response.BriritorBesrMsgsRsV1.BriritorBesrListTrnRs.Status.Message;

            return res;
        }

        /// <summary>
        /// Any exception from XML deserialization is captured, logged as fatal with logGuid and
        /// turned into a null return. GetOfxResult then maps the null to code 99.
        /// </summary>
        private async Task<OfxBesrFileListResponse> DeserializeOfxBesrFileListResponse(string logGuid, string xmlResponse)
        {
            OfxBesrFileListResponse response = null;
            ExceptionDispatchInfo capturedException = null;
            try
            {
                response = XmlUtil.Deserialize<OfxBesrFileListResponse>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            // Logging happens after the try/catch, using the captured exception, so the method
            // returns normally in every case.
            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Not possible to deserialize response!", logGuid);
            }

            return response;
        }

        /// <summary>
        /// Send a file list request to the bank
        /// </summary>
        /// <returns></returns>
        private async Task<CommResponse> GetBesrFileListFromBankTask(string logGuid, OfxBesrFileListRequest request)
        {
            // Starts with code 0. If Post2Bank throws, the result is replaced with code 99 and the
            // exception message, and Data keeps its default value.
            ExceptionDispatchInfo capturedException = null;
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                res.Data = await Post2Bank(logGuid, request);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
                res.Result = new Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in EsrDownloadHandler.GetBesrFileListFromBankTask: Message = \"{1}\"",
                    logGuid, e.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                // The full exception is logged as fatal, while the returned description carries
                // only its message.
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in EsrDownloadHandler.GetBesrFileListFromBankTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Serializes the list request as UTF-8 XML and posts it as application/x-ofx over TLS 1.2.
        /// RedirectUrl is used in place of Url whenever it is not empty.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid, OfxBesrFileListRequest request)
        {
            string httpBody = XmlUtil.Serialize<OfxBesrFileListRequest>(request, Encoding.UTF8);

            // The request body is logged only as "*****", or as empty text when the body is empty.
            // The URL, proxy and proxy user are logged in clear text.
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" HttpProxyUser = \"{3}\" RequestMessage = \"{4}\"", logGuid,
                    (String.IsNullOrEmpty(_briritorOfxParams.RedirectUrl)) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser, string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            // Auto-redirect is turned off and Timeout is left null, so any redirect response is
            // returned to this code as it is.
            XHttpWebRequestPar xReq = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = (String.IsNullOrEmpty(_briritorOfxParams.RedirectUrl)) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-ofx",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                TlsVersion = "tls1.2",
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(xReq);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RedirectUrl = \"{1}\" XmlResponse = \"{2}\"", logGuid, (xResponse != null) ? xResponse.RedirectUrl : String.Empty, (xResponse != null) ? xResponse.XmlData : String.Empty);

            // A null platform response becomes an empty string. Deserializing that fails and
            // yields null, which GetOfxResult reports as code 99.
            return (xResponse == null) ? String.Empty : xResponse.XmlData;
        }

        /// <summary>
        /// Same checks as the list variant, but the second stage reads the download transaction
        /// (BESRDLTRNRS). A code of 0 here is what the caller relies on before reading the BriritorBesr
        /// payload.
        /// </summary>
        private Result GetOfxResult(OfxBesrFileDownloadResponse response)
        {
            var res = new Result();

            if (response == null)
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

            int iresult = 0;
            if (!Int32.TryParse(response.SignOnMsgsRsV1.SignOnResponse.Status.Code, out iresult))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS><CODE>) - Not an integer.";
                return res;
            }

            res.ResultCode = iresult;
            res.ResultDescription = (String.IsNullOrEmpty(response.SignOnMsgsRsV1.SignOnResponse.Status.Severity) ?
                String.Empty :
                response.SignOnMsgsRsV1.SignOnResponse.Status.Severity + ": ") + response.SignOnMsgsRsV1.SignOnResponse.Status.Message;
            if (iresult != 0)
            {
                return res;
            }

            if (response.BriritorBesrMsgsRsV1 == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1>)";
                return res;
            }

            // This part checks the download transaction BESRDLTRNRS instead of the list
            // transaction. The sign-on checks above it are the same as in the list variant.
            if (response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRDLTRNRS>)";
                return res;
            }

            if (response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.Status == null)
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRDLTRNRS><STATUS>)";
                return res;
            }

            if (!Int32.TryParse(response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.Status.Code, out iresult))
            {
                res.ResultCode = 99;
                res.ResultDescription = "Unexpected page received! (<BRIRITOR.BESRMSGSRSV1><BRIRITOR.BESRDLTRNRS><STATUS><CODE>) - Not integer.";
                return res;
            }

            // As in the list variant, the download transaction's status overwrites the sign-on
            // result.
            res.ResultCode = iresult;
            res.ResultDescription = (String.IsNullOrEmpty(response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.Status.Severity) ?
                String.Empty :
                response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.Status.Severity + ": ") + response.BriritorBesrMsgsRsV1.BriritorBesrDlTrnRs.Status.Message;

            return res;
        }

        /// <summary>
        /// Same capture, log and null-return pattern as the list deserializer, but for the download
        /// reply type.
        /// </summary>
        private async Task<OfxBesrFileDownloadResponse> DeserializeOfxBesrFileResponseTask(string logGuid, string xmlResponse)
        {
            OfxBesrFileDownloadResponse response = null;
            ExceptionDispatchInfo capturedException = null;
            try
            {
                response = XmlUtil.Deserialize<OfxBesrFileDownloadResponse>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Not possible to deserialize response!", logGuid);
            }

            return response;
        }

        /// <summary>
        /// Same pattern as GetBesrFileListFromBankTask: an exception from the post gives code 99
        /// and a fatal log entry. The caller logs that failure and skips the file.
        /// </summary>
        private async Task<CommResponse> GetBesrFileFromBankTask(string logGuid, OfxBesrDownloadRequest request)
        {
            ExceptionDispatchInfo capturedException = null;
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                res.Data = await Post2BankTask(logGuid, request);
            }
            catch (Exception e)
            {
                capturedException = ExceptionDispatchInfo.Capture(e);
                res.Result = new Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in EsrDownloadHandler.GetBesrFileFromBankTask: Message = \"{1}\"",
                    logGuid, e.Message);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in EsrDownloadHandler.GetBesrFileFromBankTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Builds the same POST as Post2Bank, except that the body is the serialized download
        /// request for a single BesrId.
        /// </summary>
        private async Task<string> Post2BankTask(string logGuid, OfxBesrDownloadRequest request)
        {
            string httpBody = XmlUtil.Serialize<OfxBesrDownloadRequest>(request, Encoding.UTF8);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" HttpProxyUser = \"{3}\" RequestMessage = \"{4}\"", logGuid,
                (String.IsNullOrEmpty(_briritorOfxParams.RedirectUrl)) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser, string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            XHttpWebRequestPar xReq = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = (String.IsNullOrEmpty(_briritorOfxParams.RedirectUrl)) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-ofx",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                TlsVersion = "tls1.2",
            };

            var xResponse = await SpecificPlatform.HttpWebRequest.Post(xReq);

            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RedirectUrl = \"{1}\" XmlResponse = \"{2}\"", logGuid, (xResponse != null) ? xResponse.RedirectUrl : String.Empty, (xResponse != null) ? xResponse.XmlData : String.Empty);

            // As with the list call, a null response becomes an empty string, which the download
            // deserializer later turns into code 99.
            return (xResponse == null) ? String.Empty : xResponse.XmlData;
        }

        #endregion
    }
}
