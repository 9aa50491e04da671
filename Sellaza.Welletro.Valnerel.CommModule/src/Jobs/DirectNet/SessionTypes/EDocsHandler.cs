/*
 * Downloads electronic documents from a bank service in three steps: fetch a file list, download
 * each listed document, then report that document's status as successful. Download drives the
 * flow. The three request helpers serialize a request and post it through PostHttpWebRequestTask,
 * Deserialize turns the reply into a typed response, and the GetResult overloads reduce that
 * response to a code and a description. Every request takes a fresh transaction id from the
 * session's shared counter, which is advanced after each use. Decoded document contents are stored
 * as attachments of one downloaded-content file, which at the end receives the file-list XML with
 * failed entries removed and is then confirmed.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet.SessionTypes
{
    /// <summary>
    /// Holds no state of its own beyond injected dependencies, so one instance can serve repeated
    /// Download calls; all per-call progress lives in locals, except the transaction counter kept
    /// in the shared session data.
    /// </summary>
    public class EDocsHandler
    {
        /// <summary>
        /// Session-wide data whose TransactionIdCounter is read and incremented here for every
        /// request, so ids keep advancing across calls and across anything else sharing this
        /// object.
        /// </summary>
        private readonly Contracts.BankProtocols.SessionSharedData _sharedData;
        private readonly IValnerelIntraService _valnerelIntra;
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelLogManager _logger;
        private readonly LogType _logType;
        /// <summary>
        /// Creates the downloaded-content file, attaches decoded documents to it, writes the final
        /// XML into it and confirms it; early exits use it to delete the file again.
        /// </summary>
        private readonly FileManager _fileManager;
        /// <summary>
        /// Supplies the vendor application, version and language code placed in every request, plus
        /// the proxy address and optional proxy credentials used when posting.
        /// </summary>
        private readonly DxiParams _dxiParams;

        /// <summary>
        /// Only stores the dependencies; nothing is validated here, so a null argument surfaces
        /// later at its first use.
        /// </summary>
        public EDocsHandler(
            IValnerelIntraService valnerelIntraService,
             IHelperManager specificPlatform,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            FileManager fileManager,
            DxiParams dxiParams,
            Contracts.BankProtocols.SessionSharedData sharedData)
        {
            _valnerelIntra = valnerelIntraService;
            _logger = valnerelLogger;
            _logType = logType;
            _specificPlatform = specificPlatform;
            _sharedData = sharedData;
            _fileManager = fileManager;
            _dxiParams = dxiParams;
        }

        /// <summary>
        /// Runs the whole exchange for one batch item and returns an ExeResult whose Status tells
        /// the caller how to proceed. Failures before the per-document loop delete the prepared
        /// file and return at once. Failures inside the loop either skip one document or stop the
        /// loop, but the file is still written and confirmed afterwards.
        /// </summary>
        public async Task<ExeResult> Download(
            ContractDetailDTO contractDetail,
            BatchLogItemDTO batchLogItem)
        {
            // A fresh id ties together every log line written during this call, including those
            // from the helper methods, which receive it as a parameter.
            var logGuid = Guid.NewGuid().ToString();

            await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Entered EDocsHandler.Download: " +
                "ContractDetailDTO.Number = \"{1}\" BatchLogItemDTO.Id = \"{2}\"",
                logGuid, contractDetail.Number, batchLogItem.Id);

            // Only the EDocsDownloadError batch type is accepted; any other type is logged as
            // fatal and raises NotSupportedException before any file or network work happens.
            if (batchLogItem.Type != SessionTypeDTO.EDocsDownloadError)
            {
                await _logger.FatalTask(LogType.Application,
                       "LogGuid = \"{0}\" Exception in EDocsHandler.Download: Message = \"BatchLogItemDTO.Type not supported!\"",
                       logGuid);

                throw new NotSupportedException("BatchLogItemDTO.Type not supported!");
            }

            // The target file is created before any request is sent, which is why each later early
            // return first deletes it, so no empty file is left behind.
            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(
                contractDetail,
                batchLogItem,
                FilePurposeDTO.Neutral);

            if (file4DownloadedContent == null)
            {
                var errResult = new ExeResult();
                errResult.Result.ResultCode = 99;
                errResult.Result.ResultDescription = "Not possible to get a file for downloaded content.";
                errResult.Status = ExeStatus.IspFatalError;

                await _logger.FatalTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                return errResult;
            }

            // Each request consumes one counter value, and the counter is incremented right after.
            // For example, with the counter at 5 the list request uses 5, the first document
            // download 6, its status update 7 and the next download 8.
            var transId = _sharedData.GetTransactionIdWithSeed("edocs", _sharedData.TransactionIdCounter);
            _sharedData.TransactionIdCounter++;

            var eDocsGetFileListRequest = new EDocsGetFileListRequest(
                _dxiParams.VendorApplication,
                _dxiParams.VendorVersion,
                _dxiParams.LanguageCode,
                DateTime.Now.ToString("yyyy.MM.dd hh:mm:ss"),
                transId,
                "0");

            // The helper never throws; transport or serialization failures come back as ResultCode
            // 99 with the exception message, and they end the call here as IspFatalError.
            var commResult = await GetEDocsGetFileListTask(logGuid, eDocsGetFileListRequest);

            if (commResult.Result.ResultCode != 0)
            {
                await _fileManager.DeleteFileTask(file4DownloadedContent.FullFilePath);

                var errResult = new ExeResult();
                errResult.Result.ResultCode = commResult.Result.ResultCode;
                errResult.Result.ResultDescription = commResult.Result.ResultDescription;
                errResult.Status = ExeStatus.IspFatalError;

                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download:" +
                    "ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                return errResult;
            }

            // Deserialize returns null when parsing fails, and GetResult maps a null response or a
            // missing TransactionResult to code 99, so bank-side and parse failures both end here
            // as IspTerminate.
            var response = await this.Deserialize<EDocsGetFileListResponse>(logGuid, commResult.Data);

            var result = GetResult(response);

            if (result.ResultCode != 0)
            {
                await _fileManager.DeleteFileTask(file4DownloadedContent.FullFilePath);

                var errResult = new ExeResult();
                errResult.Result.ResultCode = result.ResultCode;
                errResult.Result.ResultDescription = result.ResultDescription;
                errResult.Status = ExeStatus.IspTerminate;
            

                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download:" +
                    "ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                return errResult;
            }

            // An empty or missing entry list is a normal outcome: the file is deleted and the call
            // returns code 0 with IspNoMoreData instead of an error.
            if (response.ResponseContent.EDocsGetFilelistResponseEntries == null
                || response.ResponseContent.EDocsGetFilelistResponseEntries.EDocsFileListEntries == null
                || response.ResponseContent.EDocsGetFilelistResponseEntries.EDocsFileListEntries.Count == 0)
            {
                await _fileManager.DeleteFileTask(file4DownloadedContent.FullFilePath);

                var errResult = new ExeResult();
                errResult.Result.ResultCode = 0;
                errResult.Result.ResultDescription = "No data.";
                errResult.Status = ExeStatus.IspNoMoreData;

                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download:" +
                    "ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                return errResult;
            }

            // Stays null unless a status update fails; the null check after the loop then turns it
            // into the success result.
            ExeResult eDocsExeResult = null;

            // The raw reply is parsed again as an XDocument so entries can be removed from the
            // original XML and the rest written out unchanged, instead of being re-serialized from
            // the typed response.
            var contentXDoc = XDocument.Parse(commResult.Data);

            if (contentXDoc.Root == null)
            {
                await _fileManager.DeleteFileTask(file4DownloadedContent.FullFilePath);

                var errResult = new ExeResult();
                errResult.Result.ResultCode = 99;
                errResult.Result.ResultDescription = "EDocsGetFileListResponse xml structure is invalid!";
                errResult.Status = ExeStatus.IspFatalError;

                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download:" +
                    "ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                return errResult;
            }

            // Entries are processed one at a time, in list order, each with its own transaction
            // id; the loop skips an entry whose download fails, but stops at the first failed
            // status update.
            foreach (var eDocEntry in response.ResponseContent.EDocsGetFilelistResponseEntries.EDocsFileListEntries)
            {
                var nextTransId = _sharedData.GetTransactionIdWithSeed("edocs", _sharedData.TransactionIdCounter);
                _sharedData.TransactionIdCounter++;

                var edocsDownloadFileRequest = new EDocsDownloadFileRequest(
                    _dxiParams.VendorApplication,
                    _dxiParams.VendorVersion,
                    _dxiParams.LanguageCode,
                    DateTime.Now.ToString("yyyy.MM.dd hh:mm:ss"),
                    nextTransId,
                    eDocEntry.DocumentId,
                    eDocEntry.RecipientCif,
                    eDocEntry.DocIdChar,
                    eDocEntry.ModifyTicket);

                // Ordering ResultCode is non-zero only when the post itself failed; bank-reported
                // errors show up later through GetResult on the deserialized reply.
                var commEDocsDownloadFileResult = await EDocsDownloadFileTask(logGuid, edocsDownloadFileRequest);

                if (commEDocsDownloadFileResult.Result.ResultCode != 0)
                {
                    await _logger.ErrorTask(_logType, "LogGuid = \"{0}\" EDocsDownloadFileTask failed: EDocsFileListEntryType" +
                       ".DocumentId = \"{1}\"", logGuid, eDocEntry.DocumentId);

                    // Removes the failed entry from the XML that will be saved, matching on both
                    // DocumentID and AccountNumber. First throws if no element matches both
                    // values, so this relies on the raw XML holding the same entry the typed
                    // response was built from.
                    contentXDoc.Root.Descendants("EDocsFileListEntry").First
                    (s =>
                    {
                        bool isDocumentIdEqual = s.Element("DocumentID") != null && s.Element("DocumentID").Value == eDocEntry.DocumentId;
                        bool isAccountNumberEqual = s.Element("AccountNumber") != null && s.Element("AccountNumber").Value == eDocEntry.AccountNumber;
                        return isDocumentIdEqual && isAccountNumberEqual;
                    }).Remove();

                    continue;
                }

                var edocsDownloadFileResponse = await this.Deserialize<EDocsDownloadFileResponse>(logGuid, commEDocsDownloadFileResult.Data);

                // Reuses the variable from the list step; from here on it holds the outcome of the
                // current document's download and later its status update.
                result = GetResult(edocsDownloadFileResponse);

                if (result.ResultCode == 0)
                {
                    // One list entry can yield several files; each one with non-empty content is
                    // decoded and stored, and entries whose content is empty are silently skipped.
                    foreach (var eDocsFile in edocsDownloadFileResponse.ResponseContent.EDocsDownloadFileResponseParams.EDocsFiles)
                    {
                        if (!string.IsNullOrEmpty(eDocsFile.FileContent))
                        {
                            // Decodes a hexadecimal string two characters at a time: only even
                            // indices are used as start positions. For example, content "4F2A"
                            // gives indices 0 and 2 and the bytes 0x4F and 0x2A. The content must
                            // hold an even number of hex digits, because an odd length makes the
                            // last Substring throw.
                            byte[] decodedBytes =
                                Enumerable.Range(0, eDocsFile.FileContent.Length)
                                  .Where(x => x % 2 == 0)
                                  .Select(x => Convert.ToByte(eDocsFile.FileContent.Substring(x, 2), 16))
                                  .ToArray();

                            var inputDataStream = new MemoryStream(decodedBytes);

                            // Each document is registered as an attachment linked by FileId to the
                            // downloaded-content file, and the "pdf" argument is passed for every
                            // file whatever its name.
                            var attachedDocFileInfo = await _fileManager.AttachDocumentTask(
                                eDocsFile.FileName,
                                "pdf",
                                file4DownloadedContent.FileId,
                                contractDetail,
                                batchLogItem,
                                FilePurposeDTO.Neutral);

                            var copyResult = await _fileManager
                                  .CopyStreamToLocalStorage(inputDataStream, attachedDocFileInfo.FullFilePath, false);

                            // A failed copy ends the whole call at once as IspFatalError with code
                            // 104, without updating this entry's status, writing the list XML or
                            // confirming the file.
                            if (!copyResult)
                            {
                                var errResult = new ExeResult();
                                errResult.Result.ResultCode = 104;
                                errResult.Result.ResultDescription = $"Cannot open file {attachedDocFileInfo.FullFilePath}";
                                errResult.Status = ExeStatus.IspFatalError;

                                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit EDocsHandler.Download:" +
                                    "ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                                        logGuid, errResult.Result.ResultCode, errResult.Result.ResultDescription, errResult.Status);

                                return errResult;
                            }
                        }
                    }

                    // The status update is sent only after every file of this entry has been
                    // written, so a document is reported as successful only once it is stored
                    // locally.
                    var nextNextTransId = _sharedData.GetTransactionIdWithSeed("edocs", _sharedData.TransactionIdCounter);
                    _sharedData.TransactionIdCounter++;

                    var eDocsStatusUpdateRequest = new EDocsStatusUpdateRequest(
                        _dxiParams.VendorApplication,
                        _dxiParams.VendorVersion,
                        _dxiParams.LanguageCode,
                        DateTime.Now.ToString("yyyy.MM.dd hh:mm:ss"),
                        nextNextTransId,
                        eDocEntry.RecipientCif,
                        eDocEntry.DocumentId,
                        "successful",
                        eDocEntry.ModifyTicket);

                    var eDocsStatusUpdateResult = await EDocsStatusUpdateTask(logGuid, eDocsStatusUpdateRequest);

                    // A transport failure on the status update is fatal; the loop stops, but
                    // execution still falls through to writing and confirming the file, so
                    // documents already stored are kept.
                    if (eDocsStatusUpdateResult.Result.ResultCode != 0)
                    {
                        eDocsExeResult = new ExeResult();
                        eDocsExeResult.Status = ExeStatus.IspFatalError;
                        eDocsExeResult.Result.ResultCode = eDocsStatusUpdateResult.Result.ResultCode;
                        eDocsExeResult.Result.ResultDescription = "UpdateFileStatus failed! " + eDocsStatusUpdateResult.Result.ResultDescription;

                        await _logger.ErrorTask(_logType, "LogGuid = \"{0}\" EDocsStatusUpdateTask failed: ResultCode = \"{1}\" " +
                            "ResultDescription = \"{2}\" Status = \"{3}\"", logGuid, eDocsExeResult.Result.ResultCode,
                            eDocsExeResult.Result.ResultDescription, eDocsExeResult.Status);

                        break;
                    }

                    var edocsStatusUpdateResponse = await this.Deserialize<EDocsStatusUpdateResponse>(logGuid, eDocsStatusUpdateResult.Data);

                    result = GetResult(edocsStatusUpdateResponse);

                    // A bank-reported failure on the status update also stops the loop, with
                    // IspTerminate instead of IspFatalError, and the following steps write and
                    // confirm the file in the same way.
                    if (result.ResultCode != 0)
                    {
                        eDocsExeResult = new ExeResult();
                        eDocsExeResult.Result.ResultCode = eDocsStatusUpdateResult.Result.ResultCode;
                        eDocsExeResult.Result.ResultDescription = result.ResultDescription;
                        eDocsExeResult.Status = ExeStatus.IspTerminate;

                        await _logger.ErrorTask(_logType, "LogGuid = \"{0}\" EDocsStatusUpdateTask failed: ResultCode = \"{1}\" " +
                            "ResultDescription = \"{2}\" Status = \"{3}\"", logGuid, eDocsExeResult.Result.ResultCode,
                            eDocsExeResult.Result.ResultDescription, eDocsExeResult.Status);

                        break;
                    }
                }
                else
                {
                    // Reached only when the download reply was received but GetResult reported a
                    // non-zero code; the entry is logged and removed from the saved XML, and the
                    // loop goes on with the next entry.
                    if (result.ResultCode != 0)
                    {
                        await _logger.ErrorTask(_logType, "LogGuid = \"{0}\" EDocsDownloadFileTask failed: EDocsFileListEntryType" +
                               ".DocumentId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"", logGuid, eDocEntry.DocumentId,
                               result.ResultCode, result.ResultDescription);

                        contentXDoc.Root.Descendants("EDocsFileListEntry").First
                            (s =>
                            {
                                bool isDocumentIdEqual = s.Element("DocumentID") != null && s.Element("DocumentID").Value == eDocEntry.DocumentId;
                                bool isAccountNumberEqual = s.Element("AccountNumber") != null && s.Element("AccountNumber").Value == eDocEntry.AccountNumber;

                                return isDocumentIdEqual && isAccountNumberEqual;

                            }).Remove();
                    }
                }
            }

            // Runs after the loop however it ended, so the saved XML lists every entry except
            // those whose download failed.
            await _fileManager.AppendLineTask(file4DownloadedContent.FullFilePath, contentXDoc.ToString());

            // Confirmation runs even when the loop ended on a status-update failure; its
            // description is added to the result in every case.
            var confirmResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);

            if (eDocsExeResult == null)
            {
                // No status update failed, so the call reports success with IspContinue and code
                // 0.
                eDocsExeResult = new ExeResult { Status = ExeStatus.IspContinue, Result = new Contracts.BankProtocols.Result { ResultCode = 0, ResultDescription = "Download successfull!" } };
            }

            // The confirmation text is always appended after a semicolon, for example "Download
            // successfull!; " followed by the text ConfirmReceivedFile returned.
            eDocsExeResult.Result.ResultDescription += "; " + confirmResult.ResultDescription;

            // The exit log level follows the status: fatal for IspFatalError, error for IspError,
            // and debug for everything else, including IspContinue and IspTerminate.
            if (eDocsExeResult.Status == ExeStatus.IspFatalError)
            {
                await _logger.FatalTask(_logType, "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, eDocsExeResult.Result.ResultCode, eDocsExeResult.Result.ResultDescription, eDocsExeResult.Status);
            }
            else if (eDocsExeResult.Status == ExeStatus.IspError)
            {
                await _logger.ErrorTask(_logType, "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, eDocsExeResult.Result.ResultCode, eDocsExeResult.Result.ResultDescription, eDocsExeResult.Status);
            }
            else
            {
                await _logger.DebugTask(_logType, "LogGuid = \"{0}\" Exit Dxi.DownloadFileTask: ResultCode = \"{1}\" ResultDescription = \"{2}\" Status = \"{3}\"",
                    logGuid, eDocsExeResult.Result.ResultCode, eDocsExeResult.Result.ResultDescription, eDocsExeResult.Status);
            }

            return eDocsExeResult;
        }

        /// <summary>
        /// This overload and the two below it are identical apart from the response type. Each maps
        /// a null response (failed deserialization) or a missing TransactionResult to code 99 and
        /// otherwise copies the bank's code and description.
        /// </summary>
        private Contracts.BankProtocols.Result GetResult(EDocsGetFileListResponse response)
        {
            var result = new Contracts.BankProtocols.Result();

            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (DxiResponse) - Not possible to deserialize response";
                return result;
            }

            if (response.TransactionResult == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<TransactionResult>)";
                return result;
            }

            result.ResultCode = response.TransactionResult.ResultCode;
            result.ResultDescription = response.TransactionResult.ResultDescription;

            return result;
        }

        private Contracts.BankProtocols.Result GetResult(EDocsDownloadFileResponse response)
        {
            var result = new Contracts.BankProtocols.Result();

            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (DxiResponse) - Not possible to deserialize response";
                return result;
            }

            if (response.TransactionResult == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<TransactionResult>)";
                return result;
            }

            result.ResultCode = response.TransactionResult.ResultCode;
            result.ResultDescription = response.TransactionResult.ResultDescription;

            return result;
        }

        private Contracts.BankProtocols.Result GetResult(EDocsStatusUpdateResponse response)
        {
            var result = new Contracts.BankProtocols.Result();

            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (DxiResponse) - Not possible to deserialize response";
                return result;
            }

            if (response.TransactionResult == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<TransactionResult>)";
                return result;
            }

            result.ResultCode = response.TransactionResult.ResultCode;
            result.ResultDescription = response.TransactionResult.ResultDescription;

            return result;
        }

        /// <summary>
        /// Serializes the list request and posts it. Any exception is caught and captured, then
        /// only logged, not rethrown, so callers learn of failures only through ResultCode 99 and
        /// the exception message, with Data left unset.
        /// </summary>
        private async Task<CommResponse> GetEDocsGetFileListTask(string logGuid, EDocsGetFileListRequest request)
        {
            ExceptionDispatchInfo capturedException = null;

            var res = new CommResponse();
            res.Result = new Contracts.BankProtocols.Result();
            // Starts at 0 so a post that completes without an exception reports success whatever
            // the reply contains; the content is judged later by Deserialize and GetResult.
            res.Result.ResultCode = 0;

            try
            {
                var strRequest = XmlUtil.Serialize(request);

                res.Data = await PostHttpWebRequestTask(logGuid, strRequest);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                res.Result = new Contracts.BankProtocols.Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = ex.Message;
            }

            // The exception is logged after the try block, using the captured source exception, so
            // the stack trace is kept in the log entry.
            if (capturedException != null && capturedException.SourceException != null)
            {
                await _logger.FatalExceptionTask(_logType, capturedException.SourceException,
                                     "Exception in EDocsHandler.GetEDocsGetFileListFromBankTask: ");
            }

            return res;
        }

        /// <summary>
        /// Same pattern as the list helper, for a single document download: failures become
        /// ResultCode 99 with the exception message and are logged, never thrown.
        /// </summary>
        private async Task<CommResponse> EDocsDownloadFileTask(string logGuid, EDocsDownloadFileRequest request)
        {
            ExceptionDispatchInfo capturedException = null;

            var res = new CommResponse();
            res.Result = new Contracts.BankProtocols.Result();
            res.Result.ResultCode = 0;

            try
            {
                var strRequest = XmlUtil.Serialize(request);

                res.Data = await PostHttpWebRequestTask(logGuid, strRequest);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                res.Result = new Contracts.BankProtocols.Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = ex.Message;
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _logger.FatalExceptionTask(_logType, capturedException.SourceException,
                                     "Exception in EDocsHandler.GetEDocsDownloadFileFromBankTask: ");
            }

            return res;
        }

        /// <summary>
        /// Same pattern again for the status update; the caller treats a non-zero code here as
        /// fatal and stops the loop.
        /// </summary>
        private async Task<CommResponse> EDocsStatusUpdateTask(string logGuid, EDocsStatusUpdateRequest request)
        {
            ExceptionDispatchInfo capturedException = null;

            var res = new CommResponse();
            res.Result = new Contracts.BankProtocols.Result();
            res.Result.ResultCode = 0;

            try
            {
                var strRequest = XmlUtil.Serialize(request);

                res.Data = await PostHttpWebRequestTask(logGuid, strRequest);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);

                res.Result = new Contracts.BankProtocols.Result();
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = ex.Message;
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _logger.FatalExceptionTask(_logType, capturedException.SourceException,
                                     "Exception in EDocsHandler.EDocsStatusUpdate: ");
            }

            return res;
        }

        /// <summary>
        /// Logs the outgoing XML, sends it to one fixed service URL as a form post through the
        /// platform HTTP helper, logs the reply and returns its XML text. Exceptions from the post
        /// are not caught here and reach the calling helper's catch block.
        /// </summary>
        private async Task<string> PostHttpWebRequestTask(string logGuid, string xmlMessage)
        {
            await _logger.InfoTask(_logType, "LogGuid = \"{0}\" Xml = \"{1}\"", logGuid, xmlMessage);

            var formattedUrl = string.Format("https://{0}/{1}", "offlineclient.directnet.com", "dn/c/d/dxi20/serviceinterface.do");

            await _logger.InfoTask(_logType, "LogGuid = \"{0}\" Url = \"{1}\" HttpProxy = \"{2}\" ",
                logGuid, formattedUrl, _dxiParams.HttpProxy);

            // The service expects the XML as the value of a single form field, which matches the
            // url-encoded content type set below, so the XML is URL-encoded.
            xmlMessage = "requestXML=" + WebUtility.UrlEncode(xmlMessage);

            // Proxy credentials are built only when a proxy user name is set; otherwise null is
            // passed and the password setting is ignored.
            NetworkCredential proxyCredentials = null;

            if (!string.IsNullOrEmpty(_dxiParams.HttpProxyUser))
            {
                proxyCredentials = new NetworkCredential(
                       _dxiParams.HttpProxyUser,
                       _dxiParams.HttpProxyPassword);
            }

            // Both request and response use UTF-8, and the content type matches the single
            // url-encoded requestXML field built above.
            var par = new XHttpWebRequestPar
            {
                Method = HttpMethod.POST,
                Url = formattedUrl,
                ProxyUrl = _dxiParams.HttpProxy,
                ProxyCredentials = proxyCredentials,
                Timeout = null,
                UserAgent = Constants.UserAgent,
                ContentType = "application/x-www-form-urlencoded",
                Message = xmlMessage,
                Certificate = null,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8
            };

            XHttpWebResponse strResponse = await _specificPlatform.HttpWebRequest.Post(par);

            // The reply XML is logged in full at info level before it is returned, alongside the
            // request logged earlier under the same LogGuid.
            await _logger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, strResponse.XmlData);

            return strResponse.XmlData;
        }

        /// <summary>
        /// Returns null, not an exception, when XmlUtil cannot parse the reply, and logs the
        /// failure. Callers pass the result straight to GetResult, which turns null into code 99.
        /// </summary>
        private async Task<T> Deserialize<T>(string logGuid, string xmlResponse) where T : class
        {
            T response = null;

            ExceptionDispatchInfo capturedException = null;

            try
            {
                response = XmlUtil.Deserialize<T>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _logger.FatalExceptionTask(
                    _logType,
                    capturedException.SourceException,
                    "Not possible to deserialize response!");
            }

            return response;
        }
    }
}
