/*
 * Handles file exchange with the DirectNet bank interface: it uploads DTA payment files, lists and
 * downloads ESR and MT940 files, and sends file status updates back. Most requests follow the same
 * path. A transaction id is built from a seed and a counter supplied by the caller, the request is
 * filled through DxiConverter or field by field, and then it runs through the injected
 * DxiHttpManager's ExecuteHandledTask. Each call gets a fresh log GUID so its log lines can be
 * tied together. An upload fetches the file through a FileManager, sends it, and stores the bank's
 * reply as a response file on the batch log item. Static helpers map bank response codes to
 * ExeStatus values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    /// <summary>
    /// Holds no per-call state: language, vendor data and collaborators are fixed at construction,
    /// and every request method takes its transaction counter as an argument.
    /// </summary>
    public class DxiFileManager
    {
        private readonly IHelperManager _helperManager;
		private IValnerelLogManager _valnerelLogger;
	    /// <summary>
	    /// Built in the constructor from the same helper manager, intra service, logger and log
	    /// type. It is used only for the upload path, to fetch the DTA file and to attach the
	    /// response file.
	    /// </summary>
	    private FileManager _fileManager;
        /// <summary>
        /// Injected rather than created here. Every bank call in this class goes through its
        /// ExecuteHandledTask, with one of its task methods as the handler.
        /// </summary>
        private DxiHttpManager _httpRequestManager;
			    private readonly IValnerelIntraService _valnerelIntra;

        /// <summary>
        /// Language, vendor application and version are copied into the header of every request
        /// built here.
        /// </summary>
        private readonly string _languageCode;
        private readonly string _vendorApp;
        private string _vendorVersion;
		private readonly LogType _logType;

		public DxiFileManager(IHelperManager helperManager, string languageCode, string vendorApp, string vendorVersion,
		    DxiHttpManager httpRequestManager, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType)
		{
		    _helperManager = helperManager;
            _languageCode = languageCode;
			_vendorApp = vendorApp;
			_vendorVersion = vendorVersion;
            _valnerelLogger = valnerelLogger;
			_valnerelIntra = valnerelIntra;
			this._logType = logType;
			
		    // The FileManager shares the logger and log type, so its log lines go to the same log
		    // category as this class.
		    _fileManager = new FileManager(helperManager, _valnerelIntra, valnerelLogger, logType);
			_httpRequestManager = httpRequestManager;
		}


		/// <summary>
		/// Runs one DTA upload for a batch log item and converts the DirectNet response into an
		/// ExeResult. A successful upload ends the step with IspNoMoreData. Any failure result
		/// gives IspTerminate. Exceptions from DtaUpload are not caught here.
		/// </summary>
		public async Task<ExeResult> UploadTask(ContractDetailDTO contractDetailDto, BatchLogItemDTO item)
		{
			var logGuid = Guid.NewGuid().ToString();

			await _valnerelLogger.DebugTask(_logType, 
				"LogGuid = \"{0}\" Entered DxiFileManager.UploadTask: BatchLogItemDTO.Id = \"{1}\" BatchLogItemDTO.Type = \"{2}\" BatchLogItemDTO.Parameter= \"{3}\" ", 
				logGuid,
				item.Id,
				item.Type,
				item.Parameter);

		    // Only the Ftn111DxiExpDtaUpload session type is sent as an express payment. Every
		    // other type is sent with execution type "normal".
		    var adviceTypeCode = BatchLogUtil.GetAdviceTypeCode(item);
            var isExpress = item.Type == SessionTypeDTO.Ftn111DxiExpDtaUpload;

            var response = await DtaUpload(contractDetailDto, item, adviceTypeCode, isExpress);

			// The nested initializer "Result = { ... }" sets properties on the Result object that
			// ExeResult already holds; it does not create a new one.
			var result = new ExeResult()
			{
				Result =
				{
					ResultCode = response.Result.ResultCode,
					ResultDescription = response.Result.ResultDescription
				},
				Status = response.Result.IsOk ? ExeStatus.IspNoMoreData : ExeStatus.IspTerminate
			};

			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiFileManager.UploadTask: \"{1}\"", logGuid, result);

			return result;
		}

		/// <summary>
		/// Sends a status update for a file that has been downloaded. ESR and MT940 downloads go to
		/// different request builders, and any other session type throws NotSupportedException.
		/// </summary>
		public async Task<DxiResponse<string>> UpdateFileStatus(SessionTypeDTO sessionType, string fileName, string fileId, int transactionIdCounter)
        {
	        switch (sessionType)
	        {
		        case SessionTypeDTO.Ftn201DxiEsrFileDownload:
			        return await UpdateEsrFileTask(transactionIdCounter, fileName, fileId);
		        case SessionTypeDTO.Ftn200DxiMt940FileDownload:
			        return await UpdateMt940FileTask(transactionIdCounter, fileName, fileId);
		        default:
			        throw new NotSupportedException();
	        }
        }

        /// <summary>
        /// Reads the "doNotConfirmDownloads" app setting. A missing or empty value means downloads
        /// must be confirmed. A value that bool.TryParse rejects leaves the flag false, so
        /// confirmation is still required. Only a value parsing to true, such as "True", turns
        /// confirmation off.
        /// </summary>
        public bool DownloadedFileMustBeConfirmed()
        {
            string doNotConfirmDownloadedFile;
            _helperManager.ConfigManager.AppSettings.TryGetValue("doNotConfirmDownloads", out doNotConfirmDownloadedFile);
            if (string.IsNullOrEmpty(doNotConfirmDownloadedFile))
                return true;

            bool blnDoNotConfirm;
            bool.TryParse(doNotConfirmDownloadedFile, out blnDoNotConfirm);
            return !blnDoNotConfirm;
        }


		#region File List
		/// <summary>
		/// Asks for the ESR file list. The handler GetEsrFileListTask parses the reply into
		/// entries. Logging tolerates a null response or result and reports 0 files when Data is
		/// null.
		/// </summary>
		public async Task<DxiResponse<List<FileListEntry>>> GetEsrFileListTask(int transactionIdCounter)
		{
			var logGuid = Guid.NewGuid().ToString();

			// Both file-list requests use the seed "9". The status and download requests use word
			// seeds instead.
			var transactionId = GetTransactionId("9", transactionIdCounter);
			var request = DxiConverter.GetZedGetFileListRequest(_languageCode, _vendorApp, _vendorVersion, transactionId);

			var dxiRequest = new DxiRequest()
			{
				Type = RequestType.DownloadEsrFileList,
				DownloadEsrFileList = request,
				LogGuid = logGuid
			};

			var fileListResponse = await _httpRequestManager.ExecuteHandledTask<List<FileListEntry>>(
				logGuid,
				_httpRequestManager.GetEsrFileListTask,
				dxiRequest);

			await _valnerelLogger.InfoTask(_logType, 
				"IsOk = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\" NoOfFiles = \"{3}\"", 
				fileListResponse?.Result != null ? fileListResponse.Result.IsOk.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultCode.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultDescription : string.Empty,
				fileListResponse?.Data != null ? fileListResponse.Data.Count.ToString() : "0");
		
			return fileListResponse;
		}
		#endregion
		
		
		#region Download ESR File 
		/// <summary>
		/// Downloads one ESR file as a raw string through BasicRequestTask, then parses it with
		/// XmlResponseHandler. The MT940 download instead receives a parsed DxFileResponse straight
		/// from its handler.
		/// </summary>
		public async Task<DxiResponse<DxFileResponse>> GetEsrFileTask(string fileName, string accountNumber, int transactionIdCounter)
		{
			var logGuid = Guid.NewGuid().ToString();
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiFileManager.GetEsrFileTask", logGuid);

			var transactionId = GetTransactionId("GetFiles", transactionIdCounter);
			var request = DxiConverter.GetZedGetFileRequest(fileName, accountNumber, _languageCode, _vendorApp, _vendorVersion, transactionId);
			var dxiRequest = new DxiRequest()
			{
				Type = RequestType.DownloadBesr,
				DownloadEsrFile = request,
				LogGuid = logGuid
			};

			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"POST request to DirectNet\"", logGuid);
			var ret = await _httpRequestManager.ExecuteHandledTask<string>(logGuid, _httpRequestManager.BasicRequestTask, dxiRequest);

			await _valnerelLogger.InfoTask(_logType,
				"LogGuid = \"{0}\" TransactionResult.IsOk = \"{1}\" TransactionResult.ResultCode = \"{2}\" TransactionResult.ResultDescription = \"{3}\"", 
				logGuid,
				ret?.Result != null ? ret.Result.IsOk.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultCode.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultDescription : string.Empty);


			var fileResponse = new DxiResponse<DxFileResponse> {Result = ret.Result};
			// On a failed transaction the bank result is returned with null Data, and the reply is
			// not parsed.
			if (!ret.Result.IsOk)
			{
                fileResponse.Data = null;
				await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiFileManager.GetEsrFileListTask", logGuid);
				return fileResponse;
			}

			var esrResponse = XmlResponseHandler.GetEsrFile(ret.Data);
		    fileResponse.Data = esrResponse;

			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiFileManager.GetEsrFileListTask", logGuid);
			return fileResponse;
		}
		#endregion


        #region Update ESR file status
        /// <summary>
        /// Sends the ESR status update for a file, identified by both its id and its name, using
        /// the "UpdFStatus" seed.
        /// </summary>
        private async Task<DxiResponse<string>> UpdateEsrFileTask(int transactionIdCounter, string fileName, string fileId)
        {
	        var logGuid = Guid.NewGuid().ToString();
	        await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiFileManager.UpdateEsrFileTask", logGuid);

	        var transactionId = GetTransactionId("UpdFStatus", transactionIdCounter);
	        var request = DxiConverter.GetZedStatusUpdateRequest(
		        _languageCode, _vendorApp, _vendorVersion, transactionId, fileId, fileName);

	        var dxiRequest = new DxiRequest()
	        {
		        Type = RequestType.UpdateEsrFileStatus,
		        EsrStatusUpdateRequest = request,
				LogGuid = logGuid
	        };

	        await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"POST request to DirectNet\"", logGuid);
	        var ret = await _httpRequestManager.ExecuteHandledTask<string>(logGuid, _httpRequestManager.BasicRequestTask, dxiRequest);
            await _valnerelLogger.InfoTask(_logType, 
		         "LogGuid = \"{0}\" Exit DxiFileManager.UpdateEsrFileTask: TransactionResult.IsOk = \"{1}\" TransactionResult.ResultCode = \"{2}\" TransactionResult.ResultDescription = \"{3}\"", 
		         logGuid,
				ret?.Result != null ? ret.Result.IsOk.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultCode.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultDescription : string.Empty);					
            return ret;
        }

        /// <summary>
        /// Sends the MT940 status update using the "mt940" seed. It logs only the exit line,
        /// without the log GUID.
        /// </summary>
        private async Task<DxiResponse<string>> UpdateMt940FileTask(int transactionIdCounter, string fileName, string fileId)
        {
	        var logGuid = Guid.NewGuid().ToString();
	        var transactionId = GetTransactionId("mt940", transactionIdCounter);
	        var request = DxiConverter.GetMt940StatusUpdateRequest(
		        _languageCode, _vendorApp, _vendorVersion, transactionId, fileId, fileName);

	        var dxiRequest = new DxiRequest()
	        {
		        Type = RequestType.UpdateMt940FileStatus,
		        Mt940StatusUpdateRequest = request,
				LogGuid = logGuid
	        };

	        
	        var ret = await _httpRequestManager.ExecuteHandledTask<string>(logGuid, _httpRequestManager.BasicRequestTask, dxiRequest);
	        await _valnerelLogger.InfoTask(_logType, 
		        "Exit DxiFileManager.UpdateMt940FileTask: IsOk = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", 
		        ret?.Result != null ? ret.Result.IsOk.ToString() : string.Empty,
		        ret?.Result != null ? ret.Result.ResultCode.ToString() : string.Empty,
		        ret?.Result != null ? ret.Result.ResultDescription : string.Empty);					
            return ret;
        }
	    #endregion
        

        #region Download MT 940 File
		/// <summary>
		/// Downloads one MT940 file. It uses the same "GetFiles" seed as the ESR download, and the
		/// handler GetMt940FileTask returns the parsed DxFileResponse directly.
		/// </summary>
		public async Task<DxiResponse<DxFileResponse>> GetMt940FileTask(string fileName, string accountNumber, int transactionIdCounter)
	    {
		    var logGuid = Guid.NewGuid().ToString();
		    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiFileManager.GetMt940FileTask", logGuid);

		    var transactionId = GetTransactionId("GetFiles", transactionIdCounter);
		    var request = DxiConverter.GetMT940GetFileRequest(fileName, accountNumber, _languageCode, _vendorApp, _vendorVersion, transactionId);
		    var dxiRequest = new DxiRequest()
		    {
			    Type = RequestType.DownloadMt940,
			    DownloadMT940File = request,
				LogGuid = logGuid
		    };

		    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"POST request to DirectNet\"", logGuid);
		    var ret = await _httpRequestManager.ExecuteHandledTask<DxFileResponse>(logGuid, _httpRequestManager.GetMt940FileTask, dxiRequest);
		   

		    await _valnerelLogger.InfoTask(_logType,
				"LogGuid = \"{0}\" TransactionResult.IsOk = \"{1}\" TransactionResult.ResultCode = \"{2}\" TransactionResult.ResultDescription = \"{3}\"", 
				logGuid,
				ret?.Result != null ? ret.Result.IsOk.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultCode.ToString() : string.Empty,
				ret?.Result != null ? ret.Result.ResultDescription : string.Empty);


			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiFileManager.GetMt940FileTask", logGuid);
		    return ret;			
		}
	    #endregion
		

		#region Mt940File List
		/// <summary>
		/// Same flow as GetEsrFileListTask, but it uses the MT940 list request and handler.
		/// </summary>
		public async Task<DxiResponse<List<FileListEntry>>> GetMt940FileListTask(int transactionIdCounter)
		{
			var logGuid = Guid.NewGuid().ToString();

			var transactionId = GetTransactionId("9", transactionIdCounter);
			var request = DxiConverter.GetMT940GetFileListRequest(_languageCode, _vendorApp, _vendorVersion, transactionId);

			var dxiRequest = new DxiRequest()
			{
				Type = RequestType.DownloadMt940FileList,
				DownloadMT940FileList = request,
				LogGuid = logGuid
			};

			var fileListResponse = await _httpRequestManager.ExecuteHandledTask<List<FileListEntry>>(
				logGuid,
				_httpRequestManager.GetMt940FileListTask,
				dxiRequest);

			await _valnerelLogger.InfoTask(_logType, 
				"IsOk = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\" NoOfFiles = \"{3}\"", 
				fileListResponse?.Result != null ? fileListResponse.Result.IsOk.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultCode.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultDescription : string.Empty,
				fileListResponse?.Data != null ? fileListResponse.Data.Count.ToString() : "0");
		
			return fileListResponse;
		}
		#endregion
		

		#region DTA Upload
        /// <summary>
        /// Fetches the DTA file for the item, uploads it, and attaches the bank's reply text to the
        /// item as a Response file with the tag "AUTO.PTK.DNT". If attaching fails, the call does
        /// not fail: an error is logged and a note is appended to the result description.
        /// </summary>
        private async Task<DxiResponse<string>> DtaUpload(ContractDetailDTO contractDetail, BatchLogItemDTO item, int adviceTypeCode, bool isExpress)
        {
	        var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiFileManager.DtaUpload: BatchLogItemDTO.Id = \"{1}\" BatchLogItemDTO.Type = \"{2}\"", 
                logGuid, item.Id, item.Type);
            

            // The exception is held outside the catch so the fatal log can be awaited after the
            // catch block. ExceptionDispatchInfo.Throw then rethrows the original exception with
            // its original stack trace.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;
            DxiResponse<string> result = null;
            

            try
            {
                var file = await _fileManager.DownloadFileFromIntraServiceTask(item, FileExtension.DTA);
                var request = new DxiRequest()
                    {
	                    LogGuid = logGuid,
                        Type = RequestType.UploadDta,
                        DtaUploadFileRequest = await GetDtaUploadFileRequest(file, adviceTypeCode, isExpress)
                    };

                result = await _httpRequestManager.ExecuteHandledTask<string>(logGuid, _httpRequestManager.DtaUploadRequestTask, request);
                // Log Response Value
                await _valnerelLogger.InfoTask(_logType,
					"LogGuid = \"{0}\" TransactionResult.IsOk = \"{1}\" TransactionResult.ResultCode = \"{2}\" TransactionResult.ResultDescription = \"{3}\"", 
	                logGuid,
	                result?.Result != null ? result.Result.IsOk.ToString() : string.Empty,
	                result?.Result != null ? result.Result.ResultCode.ToString() : string.Empty,
	                result?.Result != null ? result.Result.ResultDescription : string.Empty);
				

	            // The response file name is generated from the uploaded file's original name, with
	            // the prefix "DXI" and the extension "txt".
	            var responseFileName = await _fileManager.GenerateResponseFileNameTask("DXI", file.ValnerelFileInfo.OriginalName, "txt");
                var responseFileAdded = await _fileManager.AddFile2BatchLogItem(item, contractDetail, responseFileName, result.Data, "AUTO.PTK.DNT",
                    FilePurposeDTO.Response);
                if (!responseFileAdded)
                {
	                await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
                    if (result?.Result != null)
                    {
                        result.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
                    }
                }
            }
            catch (Exception exc)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exc);
            }

            if (capturedException != null)
            {
				await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\"  Exception in DtaUpload: ", logGuid);
				capturedException.Throw();
            }

            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiFileManager.DtaUpload", logGuid);
            return result;
        }

        /// <summary>
        /// Builds the DTA upload request by hand rather than through DxiConverter. It throws
        /// ArgumentException when the file is null or has no content bytes.
        /// </summary>
        private async Task<DtaUploadFileRequest> GetDtaUploadFileRequest(FileInfoExt fileInfoExt, int adviceTypeCode, bool isExpress)
        {
            if (fileInfoExt == null || fileInfoExt.ContentBytes == null || fileInfoExt.ContentBytes.Length == 0)
            {
                throw new ArgumentException("Not specified file");
            }
            var request = new DtaUploadFileRequest();

            request.Header.Language = _languageCode;
            request.Header.VendorApp = _vendorApp;            
            request.Header.VendorAppVersion = _vendorVersion.Length > 10 ? _vendorVersion.Substring(0, 10) : _vendorVersion;

            // Uses local time, formatted with the invariant culture, so the separators stay "."
            // and ":" whatever the machine locale.
            request.RequestContent.ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);                      
                        
            request.RequestContent.Transaction = "dta";
            var filenameLength = fileInfoExt.ValnerelFileInfo.OriginalName.Length;
            var originalFileName = fileInfoExt.ValnerelFileInfo.OriginalName;

            SetTransactionId(request, filenameLength, originalFileName);

            request.RequestContent.DtaUploadFileRequestParams.Filename = TrimFilenameProperty(filenameLength, originalFileName, DxiConstants.FilenameMaxLength, false);
            request.RequestContent.DtaUploadFileRequestParams.Alias = TrimFilenameProperty(filenameLength, originalFileName, DxiConstants.AliasMaxLength, true);
            // The advice type is still mapped and logged for XML files, but the check below
            // replaces it.
            request.RequestContent.DtaUploadFileRequestParams.DtaAdviceType = await GetAdviceType(adviceTypeCode);

            await _valnerelLogger.DebugTask(_logType, "Parameters to send within the request : Filename={0}, Alias={1}, DtaAdviceType={2} ", request.RequestContent.DtaUploadFileRequestParams.Filename, request.RequestContent.DtaUploadFileRequestParams.Alias, 
                request.RequestContent.DtaUploadFileRequestParams.DtaAdviceType);
            // Decodes the bytes as UTF-8 and checks the text for an XML declaration. Content
            // containing "<?xml" is sent with advice type "asInstructedInFile" and left unchanged.
            var dtaContent = System.Text.Encoding.UTF8.GetString(fileInfoExt.ContentBytes, 0, fileInfoExt.ContentBytes.Length);
                               
            if(dtaContent.Contains("<?xml"))
            {
                request.RequestContent.DtaUploadFileRequestParams.DtaAdviceType = @"asInstructedInFile";
                await _valnerelLogger.DebugTask(_logType, "Advice type selected for Pain001 file - 'asInstructedInFile' ");
            }
                        
            // For non-XML DTA content, '&' becomes '+', and both '<' and '>' become '.'. These
            // characters are one-for-one swaps, so the text length stays the same.
            if (!string.IsNullOrEmpty(dtaContent) && !dtaContent.Contains("<?xml"))
            {
                dtaContent = dtaContent.Replace('&', '+');
                dtaContent = dtaContent.Replace('<', '.');
                dtaContent = dtaContent.Replace('>', '.');                
            }

            request.RequestContent.DtaUploadFileRequestParams.DtaContent = dtaContent;
            request.RequestContent.DtaUploadFileRequestParams.DtaExecutionType = isExpress ? "express" : "normal";

            return request;
        }

        /// <summary>
        /// Uses the file name as the transaction id. It strips the last extension only when the dot
        /// is not the first character, so ".dta" stays whole while "pay.01.dta" becomes "pay.01".
        /// The name is then cut to DxiConstants.TransactionIdMaxLength and backslashes are
        /// replaced.
        /// </summary>
        private static void SetTransactionId(DtaUploadFileRequest request, int fileNameLength, string originalFileName)
        {
            var indexOfDot = originalFileName.LastIndexOf('.');
            if (indexOfDot > 0)
            {
                originalFileName = originalFileName.Substring(0, indexOfDot);
            }
            request.RequestContent.TransactionId = TrimFilenameProperty(fileNameLength, originalFileName, DxiConstants.TransactionIdMaxLength, true);
        }

        /// <summary>
        /// Keeps the last maxLength characters when filenameLength exceeds maxLength. For example,
        /// "payments_march.dta" (18 characters) with a maximum of 10 gives Substring(8), which is
        /// "_march.dta". When shouldReplace is set, each backslash becomes a forward slash. The
        /// Filename parameter keeps backslashes; the Alias and transaction id do not.
        /// </summary>
        private static string TrimFilenameProperty(int filenameLength, string originalFilename, int maxLength, bool shouldReplace)
        {
            var resultString = filenameLength > maxLength ? originalFilename.Substring(filenameLength - maxLength) : originalFilename;
            if (!shouldReplace)
            {
                return resultString;
            }
            return resultString.Replace(@"\", "/");
        }

        /// <summary>
        /// Maps the numeric advice type code to the protocol's advice type name. Codes 0 to 4 have
        /// names, and any other code, including negatives, falls back to "noadvice".
        /// </summary>
        private async Task<string> GetAdviceType(int code)
        {
            await _valnerelLogger.DebugTask(_logType, "Advice type selected : " + code);
            string adviceType;
            switch (code)
            {
                case 0:
                    adviceType = "noadvice";
                    break;
                case 1:
                    adviceType = "collective";
                    break;
                case 2:
                    adviceType = "detailed";
                    break;
                case 3:
                    adviceType = "individualBooking";
                    break;
                case 4:
                    adviceType = "individualBookingWithoutAdvice";
                    break;
                default:
                    adviceType = "noadvice";
                    break;
            }
            await _valnerelLogger.DebugTask(_logType, "Mapped advice type :" + adviceType);
            return adviceType;
        }

        #endregion

        /// <summary>
        /// Pads the seed on the right with '0' so that, once the counter's digits are appended, the
        /// id is DxiConstants.TRANSACTION_ID_LENGTH characters long. With a length of 12, seed "9"
        /// and counter 45 give "9000000000" + "45" = "900000000045". PadRight never shortens, so a
        /// seed longer than the padding width makes the id longer. A counter with more digits than
        /// the length makes the width negative, and PadRight then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string GetTransactionId(string transactionIdSeed, int transactionIdCounter)
        {
            int lengthOfResult = DxiConstants.TRANSACTION_ID_LENGTH;
            int counterSize = transactionIdCounter.ToString().Length;
            int zeroCount = lengthOfResult - counterSize;
            string transactionId = transactionIdSeed.PadRight(zeroCount, '0') + transactionIdCounter;
            return transactionId;
        }


		/// <summary>
		/// Sends the same ESR list request as GetEsrFileListTask, but through BasicRequestTask. It
		/// returns only the transaction result and drops the reply body.
		/// </summary>
		public async Task<TransactionResult> DownloadEsrFileListTask(int transactionIdCounter)
		{
			var logGuid = Guid.NewGuid().ToString();
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiFileManager.DownloadEsrFileListTask",logGuid);

			var transactionId = GetTransactionId("9", transactionIdCounter);
			var request = DxiConverter.GetZedGetFileListRequest(_languageCode, _vendorApp, _vendorVersion, transactionId);
			var dxiRequest = new DxiRequest()
			{
				Type = RequestType.DownloadEsrFileList,
				DownloadEsrFileList = request,
				LogGuid = logGuid
			};

			var fileListResponse = await _httpRequestManager.ExecuteHandledTask<string>(logGuid, _httpRequestManager.BasicRequestTask, dxiRequest);

			await _valnerelLogger.InfoTask(_logType,
				"LogGuid = \"{0}\" Exit DxiFileManager.DownloadEsrFileListTask: TransactionResult.IsOk = \"{1}\" TransactionResult.ResultCode = \"{2}\" TransactionResult.ResultDescription = \"{3}\"", 
				logGuid,
				fileListResponse?.Result != null ? fileListResponse.Result.IsOk.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultCode.ToString() : string.Empty,
				fileListResponse?.Result != null ? fileListResponse.Result.ResultDescription : string.Empty);
			
			return fileListResponse.Result;
		}




		/// <summary>
		/// Maps ESR response codes to job status: 0 continues, 101 and 102 mean no more data, 998
		/// and 999 terminate, and any other code is a fatal error.
		/// </summary>
		public static ExeStatus GetEsrExeStatus(int responseCode)
		{
			
			switch (responseCode)
			{
				case 0:
				{
					return ExeStatus.IspContinue;
				}
				case 101:
				case 102:
				{
					return ExeStatus.IspNoMoreData;
				}
				case 998:
				case 999:
				{
					return ExeStatus.IspTerminate;
				}
				default:
				{
					return ExeStatus.IspFatalError;
				}
			}
		}

		/// <summary>
		/// Maps MT940 response codes to job status. The no-more-data set is 102, 121 and 122, so
		/// 101 is fatal here although it is not for ESR.
		/// </summary>
		public static ExeStatus GetMt940ExeStatus(int responseCode)
		{
			switch (responseCode)
			{
				case 0:
				{
					return ExeStatus.IspContinue;
				}
				case 102:
				case 121:
				case 122:
				{
					return ExeStatus.IspNoMoreData;
				}
				case 998:
				case 999:
				{
					return ExeStatus.IspTerminate;
				}
				default:
				{
					return ExeStatus.IspFatalError;
				}
			}
		}

        /// <summary>
        /// Checks whether a character code lies between 32 and 127, both ends included, so 127 also
        /// counts as printable.
        /// </summary>
        private bool IsPrintableCharacter(char candidate)
        {
            return candidate >= 32 && candidate <= 127;		}
	}
}
