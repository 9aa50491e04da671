/*
 * Downloads camt files from a bank over an OFX-style HTTP exchange for a list of accounts, one
 * session step per call. ExecuteTask runs DoDownloadTask inside the base class wrapper.
 * DoDownloadTask first posts one file-list request per account and collects the listings. It then
 * posts one download request per listed entry and appends each successful download's archive
 * contents to a single output file from FileManager, which it confirms at the end. Each request
 * takes the next value of the shared SessionSharedData counter as its id. Transport exceptions
 * become result code 99, failed deserialization yields null, and the GetOfxResult overloads turn a
 * null or incomplete response into code 99, or otherwise into the bank's status code.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes
{
    /// <summary>
    /// Session handler for one contract and a fixed account list, both supplied at construction.
    /// Its state is the shared session data and the OFX connection parameters; results go back to
    /// the caller through ExeResult instead of exceptions.
    /// </summary>
    public class CamtDownloadHandler : BriritorBase, ISessionHandler
    {
        #region Private_Members

        /// <summary>
        /// Passed unchanged into every list and download request built by this handler.
        /// </summary>
        private string _contractNumber;
        private readonly FileManager _fileManager;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        /// <summary>
        /// Gives access to the platform's file compression; HTTP posting goes through the base
        /// class's SpecificPlatform.
        /// </summary>
        protected readonly IHelperManager _specificPlatform;
        /// <summary>
        /// Supplies the target URL, the optional redirect URL and the proxy settings read by both
        /// posting methods.
        /// </summary>
        private BriritorOfxParams _briritorOfxParams;
        /// <summary>
        /// Its TransactionIdCounter is changed by this handler, so the changes outlive a single
        /// ExecuteTask call and are seen by any other holder of the same object.
        /// </summary>
        private SessionSharedData _sharedData;
        /// <summary>
        /// Accounts to list; null and empty are rejected at the start of DoDownloadTask before any
        /// request is sent.
        /// </summary>
        private List<AccountInfo> _accounts;

        #endregion
        
        /// <summary>
        /// The base class gets the same service, platform, logger and log type, and exposes them
        /// again as SpecificPlatform, ValnerelLogger and LogType, which the posting methods use.
        /// </summary>
        public CamtDownloadHandler(Sellaza.Welletro.Valnerel.InternalContracts.IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BriritorOfxParams briritorOfxParams, SessionSharedData sharedData, string contractNumber, List<AccountInfo> accounts) : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _valnerelLogger = valnerelLogger;
            _specificPlatform = specificPlatform;
            // The file manager is built from the same platform and logger, so downloaded content
            // and its confirmation go through the same services as the rest of the handler.
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _briritorOfxParams = briritorOfxParams;
            _sharedData = sharedData;
            _accounts = accounts;
            _contractNumber = contractNumber;
            
        }

        #region ISessionHandler implementation
        /// <summary>
        ///<para>Result should not be a "fatal" or "error" in the DoTask() method.</para>
        ///<para>Be especially careful of not throwing any external exception, but finish the job and report the result in "OUT" parameter</para>
        /// <para>In case ResultCode is zero then ExeStatus (=> in case of InSessionProtocol => InSessionExeStatus) should be set </para>
        /// <para> 1) usually to ExeStatus.IspContinue (to call us back), or </para>
        /// <para> 2) eg. ExeStatus.IspError or ExeStatus.IspFatalError or "more specific" InSessionExeStatus results where applicable... </para>
        ///</summary>
        public bool SetSessionInactive { get { return false; } }

        /// <summary>

        /// This method is called repeatedly until following result:
        /// a) "ExeResult.Result.ResultCode" out parameter is not equal to zero... OR
        /// b) "batchLogItem.ExeStatus" out parameter is not set to:
        ///            "ExeStatus.IspContinue"  or "InSessionExeStatus.IspContinue"
        /// </summary>
        public async Task<ExeResult> ExecuteTask(String logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // Meta: Handle exceptions and logging how the method was called - to minimize repeated code in the three SessionHandlerTask implementations 
            return await ExecuteHandledTask(() => DoDownloadTask(logGuid, contractDetail, batchLogItem), "CamtDownloadHandler.ExecuteTask", _valnerelLogger,_logType);
        }

        /// <summary>
        /// Runs in two passes: list camt entries for every account, then download every listed
        /// entry into one output file. The outcome is carried in the ExeResult status and code:
        /// IspContinue with code 0 after a successful download, IspNoMoreData with code 1 when
        /// nothing is found or nothing is extracted, IspError with code 1 for bad account data, and
        /// IspFatalError with the transport code when a listing post fails.
        /// </summary>
        private async Task<ExeResult> DoDownloadTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {

            // setup default result - retry fileListing if everything is OK (ResultCode = 0)
            ExeResult result = new ExeResult();
            // With status IspContinue and code 0 the caller calls this method again, and the next
            // call lists every account anew.
            result.Status = ExeStatus.IspContinue;
            result.Result.ResultCode = 0;

            // Account data is checked before any request is sent, so a bad list sends nothing and
            // leaves the shared counter unchanged.
            if (_accounts == null)
            {
                result.Status = ExeStatus.IspError;
                result.Result.ResultCode = 1;
                result.Result.ResultDescription += "No AccountList found.";
                return result;
            }

            if (_accounts.Count == 0)
            {
                result.Status = ExeStatus.IspError;
                result.Result.ResultCode = 1;
                result.Result.ResultDescription = String.Format("LogGuid = \"{0}\" AccountList is empty!", logGuid);
                return result;
            }

            // Any batch type not matched below keeps this default. For example,
            // GetSingleDebitAdvice switches it to "ZS3", while a type with no case here posts
            // "Z53".
            string camtOrderType = "Z53";
            switch (batchLogItem.Type)
            {

                case SessionTypeDTO.GetSingleCreditAdvice:
                    camtOrderType = "ZE1";
                    break;

                case SessionTypeDTO.GetSingleDebitAdvice:
                    camtOrderType = "ZS3";
                    break;

                case SessionTypeDTO.GetThirdpartySingleCreditAdvice:
                    camtOrderType = "ZQR";
                    break;

                case SessionTypeDTO.GetThirdpartySingleDebitAdvice:
                    camtOrderType = "ZRF";
                    break;

                case SessionTypeDTO.GetReturnedAdvice:
                    camtOrderType = "ZS4";
                    break;
            }
            
            // Iterate on all account: Get camt list
            List<BriritorCamtListResponse> camtFileLists4AllAcc = new List<BriritorCamtListResponse>();

            // Accounts are listed one after another. An account with bad data stops the whole
            // call, but a bank-side error for one account only drops that account's listing.
            foreach (var account in _accounts)
            {
                // Ends this call early with IspError and code 1, and this text is added to the
                // description.
                if (account.BankAcctInfo == null || account.BankAcctInfo.BankAcctFrom == null)
                {
                    result.Status = ExeStatus.IspError;
                    result.Result.ResultCode = 1;
                    result.Result.ResultDescription += " BANKACCTFROM is NULL.";
                    return result;
                }

                // The counter is incremented before the id is derived, so each list request uses a
                // new counter value; with a counter of 4, this request uses the id for 5.
                _sharedData.TransactionIdCounter++;
                var requestId = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);

                // The account type sent for listing is fixed to "CHECKING"; the download requests
                // later use the account type returned in the listing instead.
                var listRequest = new OfxCamtFileListRequest(_contractNumber,_briritorOfxParams,
                                                                 false, // use the root URI (<URI>) in the message element
                                                                 account.BankAcctInfo.BankAcctFrom.AcctId,
                                                                 account.BankAcctInfo.BankAcctFrom.BankId,
                                                                 "CHECKING",
                                                                camtOrderType, true, false, requestId);

                // GetCamtFileListFromBankTask does not throw. A non-zero code here means the post
                // itself failed, and it ends the call with a fatal status, discarding any listings
                // already collected for earlier accounts.
                CommResponse camtResponse = await GetCamtFileListFromBankTask(logGuid, listRequest);

                if (camtResponse.Result.ResultCode != 0)
                {
                    result.Status = ExeStatus.IspFatalError;
                    result.Result.ResultCode = camtResponse.Result.ResultCode;
                    result.Result.ResultDescription = string.Format(
                        "GetCamtFileListFromBankTask failed: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId,
                        camtResponse.Result.ResultCode, camtResponse.Result.ResultDescription);

                    await _valnerelLogger.FatalTask(_logType,
                        "GetCamtFileListFromBankTask failed: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId,
                        camtResponse.Result.ResultCode, camtResponse.Result.ResultDescription);

                    return result;
                }

                // Deserialization returns null when the XML cannot be read, and GetOfxResult maps
                // that null to code 99, so the error branch below logs it like any bank error.
                var ofxCamtFileList = await DeserializeOfxCamtFileListResponse(logGuid, camtResponse.Data);

                var ofxResult = GetOfxResult(ofxCamtFileList);
                if (ofxResult.ResultCode != 0)
                {
                    // No reason to stop camt-list download because of error
                    await _valnerelLogger.ErrorTask(_logType, 
                        "DeserializeOfxCamtFileListResponse resulted with error: AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"",
                        account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId,
                        ofxResult.ResultCode, ofxResult.ResultDescription);
                }
                
                // Only accounts whose sign-on and list statuses are both 0 and whose list response
                // exists contribute. An account with bank code 1, for example, is logged and
                // skipped, and the loop goes on with the next account.
                if (ofxResult.ResultCode == 0 && ofxCamtFileList.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.BriritorCamtListRs != null)
                {
                    camtFileLists4AllAcc.Add(ofxCamtFileList.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.BriritorCamtListRs);
                }
            }

            // Counts entries across all kept listings, treating a null entry list as 0. With three
            // accounts, two rejected by the bank and one returning an empty list, the sum is 0 and
            // the session stops with IspNoMoreData before any output file is created.
            if (camtFileLists4AllAcc.Sum(l => (l.BriritorCamtInfoList != null ? l.BriritorCamtInfoList.Count : 0)) == 0)
            {
                // Facts (2017.11.29): If both errors (=> single error can be "No data") and no new files occured => stop sessions. 
                //       => Even one file was downloaded, in the next iteration no new file will be found.
                result.Status = ExeStatus.IspNoMoreData;
                result.Result.ResultCode = 1;
                result.Result.ResultDescription = "No data.";
                return result;

            }

            


            // Create file, where files content will be appended
            CommModuleFileInfo file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.CstmCamtBatch);

            // Iterate on all camt: Download camt files
            List<string> files = new List<string>();
            
            // Every downloaded archive is appended to the one output file created just above, so
            // all accounts' camt content ends up together in that file.
            foreach (var camtFileList4OneAccount in camtFileLists4AllAcc)
            {
                // Lists are only added above when BriritorCamtListRs is not null, but their entry list
                // can still be null.
                if (camtFileList4OneAccount.BriritorCamtInfoList == null)
                    continue;

                foreach (BriritorCamtInfo camtFileInfo in camtFileList4OneAccount.BriritorCamtInfoList)
                {

                    // Each download gets its own new counter value, continuing on from the ids
                    // used by the list requests.
                    _sharedData.TransactionIdCounter++;
                    var requestId = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);

                // The camt id and order type come from the listing entry rather than from
                // camtOrderType chosen earlier, and the account details come from the listing's
                // own BankAcctFrom.
                var downloadRequest = new OfxCamtDownloadRequest(_contractNumber, _briritorOfxParams, false, // use the root URI (<URI>) in the message element
                                                                 camtFileInfo.BriritorCamtId, camtFileInfo.BriritorCamtOrderType,
                                                                 /*LocalTransactionId*/requestId,
                                                                 camtFileList4OneAccount.BankAcctFrom.AcctId, camtFileList4OneAccount.BankAcctFrom.BankId, camtFileList4OneAccount.BankAcctFrom.AcctType);

                    // A failed post for one entry is logged and skipped, so the other entries are
                    // still downloaded.
                    CommResponse camtDownloadResponse = await GetCamtFileFromBankTask(logGuid, downloadRequest);
                    if (camtDownloadResponse.Result.ResultCode != 0)
                    {
                        _valnerelLogger.ErrorTask(_logType,
                                            string.Format("LogGuid = \"{0}\" GetCamtFileFromBankTask failed for CamtId = \"{1}\": {2} ", logGuid, camtFileInfo.BriritorCamtId, camtDownloadResponse.Result)).Wait();
                        continue;
                    }

                    // As with listings, unreadable XML gives null, which GetOfxResult reports as
                    // code 99 and the else branch logs.
                    OfxCamtFileDownloadResponse ofxCamtFileResponse = await DeserializeOfxCamtFileResponseTask(logGuid, camtDownloadResponse.Data);

                    var ofxDownloadResult = GetOfxResult(ofxCamtFileResponse);
                    // Only a download whose sign-on and download statuses are both 0 adds anything
                    // to the output file.
                    if (ofxDownloadResult.ResultCode == 0)
                    {
                        var camtFilePath = ofxCamtFileResponse.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.BriritorCamtDlRs.BriritorCamt;
                        // The value returned by the bank is used as a path to an archive whose
                        // contents are appended to the output file; every name it returns counts
                        // toward the total below.
                        var filesInCamtFile = _specificPlatform.FileCompression.AppendArchiveContentsToFilelist(camtFilePath, file4DownloadedContent.FullFilePath);
                        files.AddRange(filesInCamtFile);
                    }
                    else
                    {
                        _valnerelLogger.ErrorTask(_logType,
                                            string.Format("LogGuid = \"{0}\" DeserializeOfxCamtFileResponseTask failed for CamtId = \"{1}\": {2} ", logGuid, camtFileInfo.BriritorCamtId, ofxDownloadResult)).Wait();
                    }
                }
            } // END Iterate on all camt

            // Zero names means every download failed or the archives held nothing. The output file
            // has already been created by this point but is not confirmed, and the session stops
            // with IspNoMoreData.
            if (files.Count == 0)
            {
                result.Result.ResultCode = 1;
                result.Result.ResultDescription = "No data";
                result.Status = ExeStatus.IspNoMoreData;
                return result;
            }

            // The count is the number of names extracted from the archives, not the number of camt
            // entries. For example, two downloads of three names each report "6 camt files".
            result.Result.ResultDescription = string.Format("{0} camt files are successfully downloaded", files.Count);

            // Confirmation is reached only after at least one name was extracted; its description,
            // if any, is joined after "; ", and the status stays IspContinue with code 0.
            Result confirmationResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
            if (!String.IsNullOrEmpty(confirmationResult.ResultDescription))
                result.Result.ResultDescription += "; " + confirmationResult.ResultDescription;

            return result;
        }
        /// <summary>
        /// Checks the list response in two layers. Missing elements or a code that is not an
        /// integer give 99. Otherwise the sign-on status code is used, and when it is 0, the list
        /// transaction's status code is used. For example, sign-on "0" with list code "1", severity
        /// "ERROR" and message "x" gives ResultCode 1 and the description "ERROR: x".
        /// </summary>
        private Result GetOfxResult(OfxCamtFileListResponse response)
        {
            // NOTE: Obey summarized error code mapping: 2010.12.21. "E-banking – Schnittstelle BRIRITOR Open-E-Payment" of 09.11.2010: 
            // a)  0 Erfolgreiche Query                          ok
            // b)  1 Fehler (Detail in Fehlermeldung)            to be given
            // c) 10 Fehler, Stapel abgelehnt: falscher Stapel   to be given
            // d) 99 Datei nicht verarbeitbar                    to be given

            Result result = new Result();
            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<OFX>) - Not possible to deserialize response";
                return result;
            }
            if (response.SignOnMsgsRsV1 == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1>)";
                return result;
            }
            if (response.SignOnMsgsRsV1.SignOnResponse == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS>)";
                return result;
            }
            if (response.SignOnMsgsRsV1.SignOnResponse.Status == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS>)";
                return result;
            }
            // The same variable is reused for the second parse below. TryParse with its default
            // style accepts surrounding whitespace and a sign, so " 0 " counts as 0.
            int bankCode = 0;
            if (Int32.TryParse(response.SignOnMsgsRsV1.SignOnResponse.Status.Code, out bankCode) == false)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS><CODE>) - Not an integer.";
                return result;
            }
            // With an empty severity the description is just the message, with no leading ": ".
            result.ResultCode = bankCode;
            result.ResultDescription =
                (String.IsNullOrEmpty(response.SignOnMsgsRsV1.SignOnResponse.Status.Severity) ? string.Empty : response.SignOnMsgsRsV1.SignOnResponse.Status.Severity + ": ") +
                response.SignOnMsgsRsV1.SignOnResponse.Status.Message;
            // A non-zero sign-on code is returned as is, together with the sign-on description,
            // and the list body is not examined.
            if (bankCode != 0)
            {
                return result;
            }

            // The body checks run only after a sign-on code of 0, and every missing element here
            // is reported as 99.
            if (response.BriritorCamtMsgsRsV1 == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1>)";
                return result;
            }
            if (response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTLISTTRNRS>)";
                return result;
            }
            if (response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.Status == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTLISTTRNRS><STATUS>)";
                return result;
            }
            if (Int32.TryParse(response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.Status.Code, out bankCode) == false)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTLISTTRNRS><STATUS><CODE>) - Not integer.";
                return result;
            }
            // Replaces the sign-on code and description, so a successful result carries the list
            // transaction's status, not the sign-on one.
            result.ResultCode = bankCode;
            result.ResultDescription =
                (String.IsNullOrEmpty(response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.Status.Severity) ? string.Empty : response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.Status.Severity + ": ") +
                response.BriritorCamtMsgsRsV1.BriritorCamtListTrnRs.Status.Message;
            return result;
        }



        /// <summary>
        /// Catches any deserialization exception, logs it as fatal and returns null. Callers send
        /// the result straight to GetOfxResult, which reports null as code 99.
        /// </summary>
        private async Task<OfxCamtFileListResponse> DeserializeOfxCamtFileListResponse(string logGuid, string xmlResponse)
        {
            OfxCamtFileListResponse response = null;
            ExceptionDispatchInfo capturedException = null;
            try
            {
                response = xmlResponse.Deserialize<OfxCamtFileListResponse>();
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            // The exception is logged after the try/catch from the captured info, and it is not
            // rethrown.
            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Not possible to deserialize response!"
                    , logGuid);
            }
            return response;
        }

        /// <summary>
        /// Wraps Post2Bank so that the caller always gets a CommResponse: code 0 with the response
        /// XML in Data, or code 99 with the exception message and full text in the description and
        /// Data left unset.
        /// </summary>
        private async Task<CommResponse> GetCamtFileListFromBankTask(string logGuid, OfxCamtFileListRequest request)
        {

            ExceptionDispatchInfo capturedException = null;
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                res.Data = await Post2Bank(logGuid, request);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                // A fresh Result replaces the default one, so a failure carries no code 0.
                res.Result = new Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in CamtDownloadHandler.GetCamtFileListFromBankTask: Message = \"{1}\" (Exception: '{2}'", logGuid, ex.Message, ex);
            }
            // Logging happens after the catch, and the exception is not passed on; the returned
            // result is the only signal to the caller.
            if (capturedException != null && capturedException.SourceException != null)
            {
                ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"" + logGuid + "\" Exception in CamtDownloadHandler.GetCamtFileListFromBankTask: ").Wait();
            }
            return res;
        }

        /// <summary>
        /// Serializes the list request as UTF-8 and posts it, returning the response XML. A null
        /// platform response yields an empty string, which then fails deserialization and surfaces
        /// as code 99.
        /// </summary>
        private async Task<string> Post2Bank(string logGuid, OfxCamtFileListRequest request)
        {
            // The log call below writes "*****" in place of any non-empty body, so the request
            // body itself never reaches the log, while the response XML is logged in full.
            string httpBody = request.Serialize(Encoding.UTF8);

            // Not to repeat for every bank
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" HttpProxyUser = \"{3}\" RequestMessage = \"{4}\""
                                    , logGuid,
                                     string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                                    _briritorOfxParams.HttpProxy,
                                    _briritorOfxParams.HttpProxyUser,
                                    string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            // RedirectUrl takes priority whenever it is non-empty; with Url "a" and an empty
            // RedirectUrl, the post goes to "a". Automatic redirects are turned off, so a redirect
            // response comes back to this code instead of being followed.
            XHttpWebRequestPar par = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-ofx",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                TlsVersion = "tls1.2"
            };

            // The response's RedirectUrl is only logged. It is not stored in _briritorOfxParams here.
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(par);

            // Not to repeat for every bank
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RedirectUrl = \"{1}\" XmlResponse = \"{2}\"", logGuid,
                (xResponse != null ? xResponse.RedirectUrl : string.Empty),
                (xResponse != null ? xResponse.XmlData : string.Empty));

            // Only the XML body is returned; the response's redirect URL does not reach the
            // caller.
            return (xResponse == null ? string.Empty : xResponse.XmlData);
        }

        /// <summary>
        /// Same two-layer check as the list overload, but the second layer reads the download
        /// transaction's status. A sign-on code other than 0 is returned as is, missing elements
        /// give 99, and otherwise the download status code and its "severity: message" text are
        /// returned.
        /// </summary>
        private Result GetOfxResult(OfxCamtFileDownloadResponse response)
        {
            // NOTE: Obey summarized error code mapping: 2010.12.21. "E-banking – Schnittstelle BRIRITOR Open-E-Payment" of 09.11.2010: 
            // a)  0 Erfolgreiche Query                          ok
            // b)  1 Fehler (Detail in Fehlermeldung)            to be given
            // c) 10 Fehler, Stapel abgelehnt: falscher Stapel   to be given
            // d) 99 Datei nicht verarbeitbar                    to be given

            Result result = new Result();
            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<OFX>) - Not possible to deserialize response";
                return result;
            }
            if (response.SignOnMsgsRsV1 == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1>)";
                return result;
            }
            if (response.SignOnMsgsRsV1.SignOnResponse == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS>)";
                return result;
            }
            if (response.SignOnMsgsRsV1.SignOnResponse.Status == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS>)";
                return result;
            }
            int bankCode = 0;
            if (Int32.TryParse(response.SignOnMsgsRsV1.SignOnResponse.Status.Code, out bankCode) == false)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<SIGNONMSGSRSV1><SONRS><STATUS><CODE>) - Not an integer.";
                return result;
            }
            result.ResultCode = bankCode;
            result.ResultDescription =
                (String.IsNullOrEmpty(response.SignOnMsgsRsV1.SignOnResponse.Status.Severity) ? string.Empty : response.SignOnMsgsRsV1.SignOnResponse.Status.Severity + ": ") +
                response.SignOnMsgsRsV1.SignOnResponse.Status.Message;
            if (bankCode != 0)
            {
                return result;
            }

            if (response.BriritorCamtMsgsRsV1 == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1>)";
                return result;
            }
            // Only the download transaction's status is checked here; the file value that
            // DoDownloadTask reads further down this path is not examined.
            if (response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTDLTRNRS>)";
                return result;
            }
            if (response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.Status == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (Missing <BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTDLTRNRS><STATUS>)";
                return result;
            }
            // Replaces the sign-on code of 0 with the download status code, or with 99 when that
            // code is not an integer.
            if (Int32.TryParse(response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.Status.Code, out bankCode) == false)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<BRIRITOR.CAMTMSGSRSV1><BRIRITOR.CAMTDLTRNRS><STATUS><CODE>) - Not integer.";
                return result;
            }
            result.ResultCode = bankCode;
            result.ResultDescription =
                (String.IsNullOrEmpty(response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.Status.Severity) ? string.Empty : response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.Status.Severity + ": ") +
                response.BriritorCamtMsgsRsV1.BriritorCamtDlTrnRs.Status.Message;

            return result;
        }

        /// <summary>
        /// Same pattern as the list deserializer: any exception is logged as fatal and null is
        /// returned for GetOfxResult to report as 99.
        /// </summary>
        private async Task<OfxCamtFileDownloadResponse> DeserializeOfxCamtFileResponseTask(string logGuid, string xmlResponse)
        {
            OfxCamtFileDownloadResponse response = null;
            ExceptionDispatchInfo capturedException = null;
            try
            {
                response = xmlResponse.Deserialize<OfxCamtFileDownloadResponse>();
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Not possible to deserialize response!"
                    , logGuid);
            }
            return response;
        }

        /// <summary>
        /// Download counterpart of GetCamtFileListFromBankTask: code 0 with the response XML in
        /// Data, or code 99 with the exception text. DoDownloadTask logs the failure and skips that
        /// entry.
        /// </summary>
        private async Task<CommResponse> GetCamtFileFromBankTask(string logGuid, OfxCamtDownloadRequest request)
        {
            
            ExceptionDispatchInfo capturedException = null;
            CommResponse res = new CommResponse();
            res.Result = new Result();
            res.Result.ResultCode = 0;
            try
            {
                res.Data = await Post2BankTask(logGuid, request);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res.Result = new Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in CamtDownloadHandler.GetCamtFileFromBankTask: Message = \"{1}\" (Exception: \"{2})\"", logGuid, ex.Message, ex);
            }
            if (capturedException != null && capturedException.SourceException != null)
            {
                ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"" + logGuid + "\" Exception in CamtDownloadHandler.GetCamtFileFromBankTask: ").Wait();
            }
            return res;
        }

        /// <summary>
        /// Matches Post2Bank step for step, differing only in the request type it serializes: same
        /// URL choice, masked request logging, full response logging and empty string on a null
        /// response.
        /// </summary>
        private async Task<string> Post2BankTask(string logGuid, OfxCamtDownloadRequest request)
        {
            string httpBody = request.Serialize(Encoding.UTF8);

            // Not to repeat for every bank
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" HttpProxyUser = \"{3}\" RequestMessage = \"{4}\""
                                    , logGuid,
                                     string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                                    _briritorOfxParams.HttpProxy,
                                    _briritorOfxParams.HttpProxyUser,
                                    string.IsNullOrEmpty(httpBody) ? string.Empty : "*****");

            XHttpWebRequestPar par = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = string.IsNullOrEmpty(_briritorOfxParams.RedirectUrl) ? _briritorOfxParams.Url : _briritorOfxParams.RedirectUrl,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-ofx",
                Message = httpBody,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                TlsVersion = "tls1.2"
            };

            // The redirect URL in the response is only logged here and is not stored in
            // _briritorOfxParams.
            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(par);

            // Not to repeat for every bank
            await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" RedirectUrl = \"{1}\" XmlResponse = \"{2}\"", logGuid,
                (xResponse != null ? xResponse.RedirectUrl : string.Empty),
                (xResponse != null ? xResponse.XmlData : string.Empty));

            // An empty string here becomes a deserialization failure, which reaches DoDownloadTask
            // as code 99 for this entry.
            return (xResponse == null ? string.Empty : xResponse.XmlData);
        }


        #endregion
    }
}
