/*
 * Downloads a document from the bank service in chunks, acknowledging each chunk to obtain the
 * link for the next one, then decodes the assembled content and unpacks it into the file reserved
 * for the download. ExecuteTask drives the run: it reserves the target file, fetches the first
 * chunk, and loops on the numeric status code of each response. For a 200 reply,
 * processValidDownloadResult appends the chunk's base64 text to _fileContent and stores its link
 * in _ackLink, PostDownloadAckTask posts to that link, and the href it returns becomes the next
 * download URL. After the loop the text is decoded into a temporary zip, which is either
 * concatenated for MT_940 or extracted, with archiveEntriesStayInFolder checking entry paths
 * first. _fileContent and _ackLink are instance state rewritten by each run, so runs on one
 * instance must not overlap.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using System.Text;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using System.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Newtonsoft.Json;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.SessionTypes
{
    /// <summary>
    /// Session handler for one document type per instance, reporting its outcome as an ExeResult
    /// whose Status tells the caller whether to go on (IspContinue) or stop (IspFatalError).
    /// </summary>
    public class DocumentDownloadHandler : ISessionHandler
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly IValnerelLogManager _valnerelLogger;

        protected readonly LogType _logType;
        protected readonly EvvizaParams _sellazaParams;
        protected readonly EvvizaLoginResult _loginResult;
        protected readonly DialogManager _dialogManager;
        protected readonly BatchLogDTO _batchLogDto;
        protected readonly IFileCompression _fileCompression;

        /// <summary>
        /// Sent as the type query parameter of the default download URL, and the value MT_940
        /// selects concatenation instead of plain extraction.
        /// </summary>
        protected string _documentType;


        /// <summary>
        /// Link taken from the latest valid chunk; PostDownloadAckTask is called with its href, so
        /// it must be set by processValidDownloadResult before the ack.
        /// </summary>
        protected LinkResponse _ackLink;

        /// <summary>
        /// Base64 text of every chunk received so far in the current run, appended in arrival
        /// order; created anew at the start of each ExecuteTask.
        /// </summary>
        protected StringBuilder _fileContent;
        

        /// <summary>
        /// Builds its own FileManager from the platform and the intra service; docType is kept as
        /// given and is not checked here.
        /// </summary>
        public DocumentDownloadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, 
            BatchLogDTO batchLogDto, EvvizaParams sellazaParams, EvvizaLoginResult loginResult, 
            DialogManager dialogManager, string docType)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _loginResult = loginResult;

            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _batchLogDto = batchLogDto;
            _dialogManager = dialogManager;
            _documentType = docType;
        }

        /// <summary>
        /// Clears the semaphore for the current session 
        /// </summary>
        public bool SetSessionInactive
        {
            // The getter has no condition, so this handler never reports its session as inactive.
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the result built by the chunk loop, replaced by a success result when content
        /// was received and the last step was not fatal. Example: chunk 200, ack 200, chunk 200,
        /// ack 204 gives two chunks appended, a non-fatal ack result, and then a written file with
        /// Status IspContinue.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            await _valnerelLogger.DebugTask(_logType, "Entered 'DocumentDownloadHandler.ExecuteTask'");

            // Reserves the destination file before any network call; its FullFilePath directory is
            // also where the temporary archive and extracted entries go.
            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.FILE_DOWNLOAD);

            var fileInfo_ = new FileInfoExt
            {
                FileId = file4DownloadedContent.FileId
            };

            DownloadFileResponse actualResponse_ = null;
            var fullResult_ = new ExeResult();
            

            // Reset here so content from an earlier run on this instance does not get prepended to
            // this download.
            _fileContent = new StringBuilder();

            var downloadResponse_ = await DownloadFileTask(string.Empty, fileInfo_);

            await _valnerelLogger.DebugTask(_logType, "DownloadFileHandler.ExecuteTask : Response from the server {0}, {1}",
                downloadResponse_.ExeResult.Status, downloadResponse_.Data);

            // This is the HTTP status as a decimal string, for example "200" or "204", as built by
            // DownloadFileTask; every branch below compares against such strings.
            var transactionStatus_ = downloadResponse_.ExeResult.BankResponse.Code;

            var breakFromLoop = false;

            // Each branch sets breakFromLoop except a successful ack, which fetches the next chunk
            // and refreshes transactionStatus_, so the loop only continues while chunks keep
            // arriving with 200.
            while (transactionStatus_ != HttpStatusCode.Accepted.ToString() && !breakFromLoop)
            {
                // An empty reply is not an error: the result keeps Status IspContinue, and if
                // earlier chunks were collected they are still written after the loop.
                if (transactionStatus_ == "204") // No content
                {
                    await _valnerelLogger.DebugTask(_logType, "DownloadFileHandler.ExecuteTask - no content");

                    fullResult_.BankResponse = new BankResponse
                    {
                        Code = transactionStatus_,
                        Message = "No content"
                    };

                    fullResult_.Status = ExeStatus.IspContinue;

                    breakFromLoop = true;

                }
                else if (transactionStatus_ == ((int) HttpStatusCode.Accepted).ToString()) // No content / accepted
                {
                    // A 202 reply is handled like 204, ending the loop with a non-fatal result.
                    await _valnerelLogger.DebugTask(_logType, "DownloadFileHandler.ExecuteTask - no content / accepted");

                    fullResult_.BankResponse = new BankResponse
                    {
                        Code = transactionStatus_,
                        Message = "No content"
                    };

                    fullResult_.Status = ExeStatus.IspContinue;

                    breakFromLoop = true;

                }
                else if (transactionStatus_ == "550" || transactionStatus_ == "560" || transactionStatus_ == "403") // Fatal
                {
                    // processFailedDownloadResult always creates a BankResponse, even when the
                    // error body cannot be parsed, so setting its Code on the next line cannot hit
                    // a null.
                    fullResult_ = await processFailedDownloadResult(downloadResponse_);
                    fullResult_.BankResponse.Code = transactionStatus_;

                    breakFromLoop = true;

                }
                else if (transactionStatus_ == "200") // Valid
                {
                    // On success this appends the chunk and sets _ackLink; on a parse failure it
                    // returns IspFatalError, which both ends the loop and stops the file from
                    // being written.
                    fullResult_ = await processValidDownloadResult(downloadResponse_, actualResponse_);

                    if (fullResult_.Status == ExeStatus.IspContinue)
                    {
                        // The ack confirms the chunk just stored, which is why it runs only after
                        // the chunk is appended.
                        var ackResponse_ =
                            await PostDownloadAckTask(logGuid, _ackLink.href);

                        if (ackResponse_.ExeResult.Status == ExeStatus.IspContinue)
                        {
                            // The ack reply's Message carries the href returned by the server; as
                            // for the ack, it is appended to the configured host, and that URL
                            // replaces the default download URL for the next chunk.
                            downloadResponse_ = await DownloadFileTask(logGuid, fileInfo_, string.Format("https://{0}{1}", _sellazaParams.Url, ackResponse_.ExeResult.BankResponse.Message));
                            transactionStatus_ = downloadResponse_.ExeResult.BankResponse.Code;
                        }
                        else
                        {
                            // The ack result becomes the run result: a 204 from the ack gives
                            // IspNoMoreData, so collected content is still written, while an error
                            // reply gives IspFatalError and nothing is written.
                            fullResult_ = ackResponse_.ExeResult;
                            breakFromLoop = true;
                        }

                    }
                    else
                    {
                        // Reached only when the chunk body could not be parsed into a
                        // DownloadFileResponse.
                        breakFromLoop = true;
                    }

                }
                else
                {
                    // Any code not listed above, such as "500", is treated like the fatal codes:
                    // the error body is parsed and the loop ends.
                    fullResult_ = await processFailedDownloadResult(downloadResponse_);
                    fullResult_.BankResponse.Code = transactionStatus_;

                    breakFromLoop = true;
                }

            }

            // Chunks are appended as base64 text and decoded only once here, because a chunk
            // boundary need not fall on a four-character base64 group. With no chunk received, or
            // when a later chunk or ack failed fatally, the result built in the loop is returned
            // unchanged and no truncated file is written.
            if (_fileContent.Length != 0 && fullResult_.Status != ExeStatus.IspFatalError)
            {
                var fileContent_ = Convert.FromBase64String(_fileContent.ToString());

                // The temporary archive has a fixed name in the target directory, so a leftover
                // from an earlier run is removed first to keep Write2File from mixing old and new
                // bytes.
                var tmpArchiveFile_ = Path.Combine(Path.GetDirectoryName(file4DownloadedContent.FullFilePath), "decompress.zip");

                if (await _specificPlatform.FileManager.Exists(tmpArchiveFile_))
                {
                    await _specificPlatform.FileManager.DeleteFile(tmpArchiveFile_);
                }

                await _valnerelLogger.DebugTask(_logType, "Decompressed file {0}", tmpArchiveFile_);

                await _fileManager.Write2File(tmpArchiveFile_, fileContent_);

                // MT_940 archives may hold several statements that are merged into the one target
                // file; other types are written to the target and also extracted beside it.
                if (_documentType == "MT_940")
                {
                    await processMt940Document(file4DownloadedContent.FullFilePath, tmpArchiveFile_);
                }
                else
                {
                    // Extract to a spceific file
                    _specificPlatform.FileCompression.WriteArchiveContentsToFile(tmpArchiveFile_, file4DownloadedContent.FullFilePath);

                    // Extraction goes into the target file's own directory, the same folder the
                    // entry path check uses.
                    var extractedFilePath_ = Path.GetDirectoryName(tmpArchiveFile_);

                    // Extract all the files
                    if (archiveEntriesStayInFolder(tmpArchiveFile_, extractedFilePath_))
                    {
                        _specificPlatform.FileCompression.UncompressFile(tmpArchiveFile_, extractedFilePath_);
                    }
                    else
                    {
                        await _valnerelLogger.ErrorTask(_logType, "Archive contains entries outside of the target folder");
                    }
                }

                // The temporary archive is removed in both branches, including when extraction was
                // refused because an entry escaped the folder.
                await _specificPlatform.FileManager.DeleteFileTask(tmpArchiveFile_, false);

                // Content received to the end marks the whole run as successful.
                fullResult_.Status = ExeStatus.IspContinue;
                fullResult_.Result.ResultCode = 200;
                fullResult_.Result.ResultDescription = "All data downloaded";
                fullResult_.BankResponse.Message = "OK";
            }
            


            await _valnerelLogger.DebugTask(_logType, "Exiting 'DocumentDownloadHandler.ExecuteTask'");

            return fullResult_;

        }


        



        /// <summary>
        /// Converts the raw HTTP reply into an EvvizaDataResult with the body as Data, leaving
        /// Status at the value the new result starts with.
        /// </summary>
        protected async Task<EvvizaDataResult> DownloadFileTask(string logGuid, FileInfoExt fileInfoExt, string overrideUrl = null)
        {
            await _valnerelLogger.DebugTask(_logType, "Entered 'DocumentDownloadHandler.DownloadFileTask'");

            var res = new EvvizaDataResult();

            var responseGet = await DownloadFileHttpGetTask(logGuid, fileInfoExt, overrideUrl);
            res.Data = responseGet.XmlData;
            // The numeric status is stored as text, for example HttpStatusCode.NoContent becomes
            // "204", and the body is also kept as Message.
            res.ExeResult.BankResponse = new BankResponse {Code = ((int) responseGet.StatusCode).ToString(), Message = responseGet.XmlData};

            await _valnerelLogger.DebugTask(_logType, "Exited 'DocumentDownloadHandler.DownloadFileTask'");

            return res;
        }

        /// <summary>
        /// Posts the acknowledgement for a chunk and maps the reply to three outcomes: 200 gives
        /// IspContinue with the next href in BankResponse.Message, 204 gives IspNoMoreData, and
        /// anything else gives IspFatalError.
        /// </summary>
        protected async Task<EvvizaDataResult> PostDownloadAckTask(string logGuid, string linkToAck)
        {
            var res = new EvvizaDataResult();
            var useHttp_ = _sellazaParams.ForceHTTP == "Y";

            string composedUrl;
            // The link is appended directly after the configured host without the IHB_Mobile
            // segment, so it must carry its own leading path.
            composedUrl = string.Format("https://{0}{1}", _sellazaParams.Url , linkToAck);

            await _valnerelLogger.DebugTask(_logType, "Entered 'PostDownloadAckTask', with url={0}", composedUrl);


            var requestPar_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.Post, composedUrl, null, string.Empty, _sellazaParams);

            var response_ = await _specificPlatform.HttpWebRequest.PostWithCustomHttpCodes(requestPar_, false);

            if (response_.StatusCode == HttpStatusCode.OK)
            {
               try
                { 
               var actualResponse_ = JsonConvert.DeserializeObject<LinkResponse>(response_.XmlData);
                    // Here Code holds the enum name, for example "OK", not the number; ExecuteTask
                    // reads only Status and Message from a successful ack.
                    res.ExeResult.BankResponse.Code = response_.StatusCode.ToString();
                     
                    res.ExeResult.Status = response_.StatusCode == HttpStatusCode.NoContent ? ExeStatus.IspNoMoreData : ExeStatus.IspContinue;
                    res.ExeResult.Result.ResultCode = (int) response_.StatusCode;
                    res.ExeResult.Result.ResultDescription = "Valid code from server";
                    res.ExeResult.BankResponse.Message = actualResponse_.href;
                }
                catch (Exception e)
                {
                    res.ExeResult.Status = ExeStatus.IspFatalError;
                    res.ExeResult.Result.ResultCode = 99;
                    res.ExeResult.Result.ResultDescription = "Error deserializing acknowlege response - when OK state returned from the server";

                    res.Data = response_.XmlData;

                    await _valnerelLogger.FatalExceptionTask(_logType, e, "Json deserialization error");
                }

                
            }else 
            if (response_.StatusCode == HttpStatusCode.NoContent)
            {
                // The server has no more chunks after this acknowledgement, which ExecuteTask
                // treats as the normal end of the download.
                await _valnerelLogger.DebugTask(_logType, "No more data - 204");

                res.ExeResult.BankResponse.Code = response_.StatusCode.ToString();

                res.ExeResult.Status = ExeStatus.IspNoMoreData;
                res.ExeResult.Result.ResultCode = (int) response_.StatusCode;
                res.ExeResult.Result.ResultDescription = "All data downloaded";
                res.ExeResult.BankResponse.Message = "OK";
                    
                

            }
            else
            {
                try
                {
                    var deserializedErrorResponse_ = JsonConvert.DeserializeObject<EvvizaErrorResponse>(response_.XmlData);
                    res.ExeResult.Status = ExeStatus.IspFatalError;
                    // A missing id gives -1, while an id that is not a number makes int.Parse
                    // throw, landing in the catch below with code 99.
                    res.ExeResult.Result.ResultCode =  deserializedErrorResponse_.id != null ? int.Parse(deserializedErrorResponse_.id) : -1;
                    res.ExeResult.Result.ResultDescription = deserializedErrorResponse_.message;
                }
                catch (Exception e)
                {
                    res.ExeResult.Status = ExeStatus.IspFatalError;
                    res.ExeResult.Result.ResultCode = 99;
                    res.ExeResult.Result.ResultDescription = "Error deserializing acknowlege response - when ERROR state returned from the server";

                    res.Data = response_.XmlData;

                    await _valnerelLogger.FatalExceptionTask(_logType, e, "Json deserialization error");
                }
            }


            await _valnerelLogger.DebugTask(_logType, "Posting ack for download files files, StatusCode = \"{0}\" Data =\"{1}\"",
                (int) response_.StatusCode, response_.XmlData);

            return res;

        }
        

        /// <summary>
        /// Sends the GET for one chunk, using overrideUrl when given and the default document URL
        /// otherwise, and returns the reply unchanged.
        /// </summary>
        private async Task<XHttpWebResponse> DownloadFileHttpGetTask(string logGuid, FileInfoExt fileInfoExt, string overrideUrl = null)
        {

            await _valnerelLogger.DebugTask(_logType, "Entered 'DownloadFileHttpGetTask");

            var useHttp_ = _sellazaParams.ForceHTTP == "Y";

            // With no override the URL is host plus /IHB_Mobile, the download operation and the
            // document type as query; later chunks always pass the URL built from the ack href.
            var url_ =  overrideUrl ?? string.Format("https://{0}{1}?type={2}", _sellazaParams.Url + "/IHB_Mobile",  EvvizaNetConstants.FILE_DOWNLOAD_URL_OPERATION, _documentType);
            
            var requestPar_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.Get, url_, null, string.Empty, _sellazaParams);

            await _valnerelLogger.DebugTask(_logType, "URL generated for the operation : {0}", url_);

            var response_ = await _specificPlatform.HttpWebRequest.PostWithCustomHttpCodes(requestPar_, false);
 
            await _valnerelLogger.DebugTask(_logType, "Download files, StatusCode = \"{0}\" Data =\"{1}\"",
                (int) response_.StatusCode, response_.XmlData);

            return response_;
        }


        /// <summary>
        /// Parses a 200 body, stores its base64 content and first link in instance state, and
        /// returns IspContinue; any parse or access failure returns IspFatalError with code 99.
        /// </summary>
        protected async Task<ExeResult> processValidDownloadResult(EvvizaDataResult downloadResponse,
            DownloadFileResponse actualResponse)
        {

            await _valnerelLogger.DebugTask(_logType, "Entered 'processValidDownloadResult'");

            var exeResult_ = new ExeResult
            {
                BankResponse = new BankResponse()
            };

            try
            {

                actualResponse = JsonConvert.DeserializeObject<DownloadFileResponse>(downloadResponse.Data);

                _fileContent.Append(actualResponse.content);
                // Only the first link is used; a null or empty link list throws here and is
                // reported through the catch as a fatal result.
                _ackLink = actualResponse.link[0];

                exeResult_.Result.ResultCode = 200;
                exeResult_.Status = ExeStatus.IspContinue;
                exeResult_.Result.ResultDescription = "OK";
                exeResult_.BankResponse.Message = downloadResponse.Data;
                // Code "0" marks a parsed chunk; ExecuteTask checks only Status from this result.
                exeResult_.BankResponse.Code = "0";

            }
            catch (Exception e)
            {
                exeResult_.Status = ExeStatus.IspFatalError;
                exeResult_.Result.ResultCode = 99;
                exeResult_.Result.ResultDescription = "Error deserializing downloaded file - when OK state returned from the server";

                await _valnerelLogger.FatalExceptionTask(_logType, e, "Json deserialization error");

            }

            await _valnerelLogger.DebugTask(_logType, "Exited 'processValidDownloadResult'");

            return exeResult_;
        }

        /// <summary>
        /// Always returns IspFatalError, using the server's id and message when the body parses, or
        /// code 99 when it does not.
        /// </summary>
        protected async Task<ExeResult> processFailedDownloadResult(EvvizaDataResult downloadResponse)
        {
            await _valnerelLogger.DebugTask(_logType, "Entered 'processFailedDownloadResult'");

            EvvizaErrorResponse deserializedErrorResponse_ = null;

            ExeResult exeResult_ = new ExeResult
            {
                BankResponse = new BankResponse()
            };

            try
            {

                 deserializedErrorResponse_ = JsonConvert.DeserializeObject<EvvizaErrorResponse>(downloadResponse.Data);

                exeResult_.Status = ExeStatus.IspFatalError;
                // A null or non-numeric id makes int.Parse throw, so the result falls back to code
                // 99 in the catch.
                exeResult_.Result.ResultCode = int.Parse(deserializedErrorResponse_.id);
                exeResult_.Result.ResultDescription = deserializedErrorResponse_.message;
                exeResult_.BankResponse.Message = downloadResponse.Data;

            }
            catch (Exception e)
            {
                exeResult_.Status = ExeStatus.IspFatalError;
                exeResult_.Result.ResultCode = 99;
                exeResult_.Result.ResultDescription = "Error deserializing downloaded file - when error state returned from the server";

                await _valnerelLogger.FatalExceptionTask(_logType, e, "Json deserialization error");

            }

            return exeResult_;
        }

        

        /// <summary>
        /// Extracts with an empty destination and returns the compression call's flag, logging an
        /// error when it is false.
        /// </summary>
        protected async Task<bool> decompressFile(string fullPath)
        {
            await _valnerelLogger.DebugTask(_logType, "Entered DocumentDownloadHandler.decompressFile: {0}", fullPath);
            
            var bRetValue_ = _specificPlatform.FileCompression.UncompressFile(fullPath, string.Empty);

            if (!bRetValue_)
            {
                await _valnerelLogger.ErrorTask(_logType, "Failed to decompress file");
            }
            
            return bRetValue_;
        }


        /// <summary>
        /// Merges every entry of the archive into the target file at path, in the order
        /// EnumerateFilesInArchive returns them, deleting each extracted entry after it is
        /// appended.
        /// </summary>
        protected async Task processMt940Document(string path, string archiveName)
        {
            await _valnerelLogger.DebugTask(_logType, "Entered DocumentDownloadHandler.processMt940Document: {0}, {1}", path, archiveName);

            var enumerateResult = _specificPlatform.FileCompression.EnumerateFilesInArchive(archiveName);

            // An empty archive or one with an entry escaping the folder leaves the target file
            // untouched; only the second case is logged.
            if (enumerateResult.Count > 0 && !archiveEntriesStayInFolder(archiveName, Path.GetDirectoryName(archiveName)))
            {
                await _valnerelLogger.ErrorTask(_logType, "Archive contains entries outside of the target folder");
            }
            else if (enumerateResult.Count > 0)
            {
                // uncompress them all
                _specificPlatform.FileCompression.UncompressFile(archiveName, Path.GetDirectoryName(archiveName));

                // Now all file content should just append to the target file
                // There could be more than one file inside the archive. All of them must be concatenated into a single file
                foreach (var mt940file_ in enumerateResult)
                {
                    await _valnerelLogger.DebugTask(_logType, "Appending file content {0} to the result ", mt940file_);

                    // Entries are read back from the archive's directory, which is where
                    // UncompressFile has just placed them.
                    var fullFilePath_ = Path.Combine(Path.GetDirectoryName(archiveName), mt940file_);
                    var content =
                        await _specificPlatform.FileManager.ReadAllTextTask(fullFilePath_, false);

                    await _specificPlatform.FileManager.AppendAllTextTask(path, false, content);
                    // A line break follows each entry so the last line of one statement does not
                    // run into the first line of the next.
                    await _specificPlatform.FileManager.AppendLineTask(path, false, "\n");
                    await _specificPlatform.FileManager.DeleteFileTask(fullFilePath_, false);

                }
            }

            await _valnerelLogger.DebugTask(_logType, "Exiting DocumentDownloadHandler.processMt940Document");

            
        }

        /// <summary>
        /// Returns false as soon as any entry name would resolve outside folder once combined with
        /// it, and true for an empty archive.
        /// </summary>
        private bool archiveEntriesStayInFolder(string archiveName, string folder)
        {
            // An empty or null folder means the current directory; trailing separators are trimmed
            // so the equality test below compares like with like.
            var baseFolder_ = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The separator is added so a sibling such as /data/outside is not accepted for the
            // folder /data/out.
            var basePrefix_ = baseFolder_ + Path.DirectorySeparatorChar;

            foreach (var entry_ in _specificPlatform.FileCompression.EnumerateFilesInArchive(archiveName))
            {
                var entryPath_ = Path.GetFullPath(Path.Combine(baseFolder_, entry_))
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // The comparison is ordinal and so case-sensitive; an entry that resolves to the
                // folder itself is allowed.
                if (entryPath_ != baseFolder_ && !entryPath_.StartsWith(basePrefix_, StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }

    }
}
