/*
 * Downloads files from the e-finance file service for one session type. It turns the session type
 * into a ten-position file-type bitmap and a file-format filter, requests the file list with that
 * bitmap, then downloads and confirms each matching file in list order. Every HTTP exchange uses
 * the session id given to the constructor and reads its result code from BEGIN_/END_ markers in
 * the response text. The bitmap and the raw list response are stored as trace files before any
 * download. Each downloaded file is stored, confirmed through FileManager, then confirmed to the
 * server, with ExecuteTask driving the whole sequence.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes
{
    /// <summary>
    /// Each instance serves one session type: the session type, the session id and the AllFiles
    /// setting are fixed at construction, so every ExecuteTask call on an instance uses the same
    /// bitmap, filter and file status.
    /// </summary>
    internal class DefaultDownloadHandler : ISessionHandler
    {
        /// <summary>
        /// Relative path of the configuration file from which the constructor reads the per-bank
        /// AllFiles value.
        /// </summary>
        protected const string ConfigIniFileRelativePath = @".\isclnt.config.txt";

        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly SellazaParams _sellazaParams;
        private readonly SessionTypeDTO _sessionType;
        /// <summary>
        /// Sent as p_sess_id with every request of this class; MaskSessionId hides it in the logged
        /// request URLs.
        /// </summary>
        private readonly string _sessionId;
        /// <summary>
        /// True when the bank's AllFiles setting asks for old and new files; it selects
        /// p_file_status 0 instead of 1 in the list request and is written into the bitmap trace.
        /// </summary>
        private readonly bool _allFiles;
        /// <summary>
        /// Shared helper that writes the trace and download files and confirms received files
        /// locally.
        /// </summary>
        private readonly FileManager _fileManager;

        public bool SetSessionInactive { get; private set; }

        public DefaultDownloadHandler(
            IHelperManager specificPlatform,
            IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            SellazaParams sellazaParams,
            SessionTypeDTO sessionType,
            EFinanceContractDTO contract,
            string sessionId)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _sessionType = sessionType;
            _sessionId = sessionId;

            // Reads AllFiles for the contract's bank id with "N" as default, so a missing setting
            // means new files only.
            var all = _specificPlatform
                        .ConfigManager
                        .GetProfileValue(contract.Contract.BankId, "AllFiles", "N", ConfigIniFileRelativePath);

            // Only Y, y, 1, J or j enable all files; any other value, such as "yes" or "N", leaves
            // it false.
            if (all == "Y" || all == "y" || all == "1" || all == "J" || all == "j")
                _allFiles = true;
            else
                _allFiles = false;

            _fileManager = new FileManager(
                specificPlatform,
                valnerelIntraService,
                valnerelLogger,
                logType
            );
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // pk is the zero-based position of the single '1' in the bitmap, or -1 to keep a
            // preset multi-position map; searchFormatType picks which FileFormat values of listed
            // entries are downloaded.
            int pk = (-1);
            int searchFormatType = (-1);
            string typeByteMap = "0000000000";

            switch (_sessionType)
            {
                case SessionTypeDTO.STypCamAvisCred:
                    pk = 2;
                    searchFormatType = 4;
                    break;

                // The list is limited to bitmap position 1, but a filter of -1 accepts every
                // format from 0 to 8 in the loop below.
                case SessionTypeDTO.STypListeZB:
                    pk = 0;
                    searchFormatType = -1;
                    break;

                case SessionTypeDTO.STypListeZE:
                    pk = 1;
                    searchFormatType = 0;
                    break;

                case SessionTypeDTO.STypListeGeb:
                    pk = 0;
                    searchFormatType = 2;
                    break;

                // Ava and FilesAll keep pk at -1, so the second switch leaves their maps as set
                // here: "0011110000" selects positions 3 to 6 of the documented 1-based list and
                // "0001110000" positions 4 to 6.
                case SessionTypeDTO.STypListeAva:
                    pk = -1;
                    typeByteMap = "0011110000";
                    searchFormatType = 3;
                    break;

                case SessionTypeDTO.STypFilesAll:
                    pk = (-1);
                    typeByteMap = "0001110000";
                    searchFormatType = 4;
                    break;

                case SessionTypeDTO.STypCamStmt:
                    pk = 3;
                    searchFormatType = 7;
                    break;

                case SessionTypeDTO.STypDetaAvis:
                    pk = 2;
                    searchFormatType = 8;
                    break;

                case SessionTypeDTO.STypCAMT052:
                    pk = 2;
                    searchFormatType = 9;
                    break;

                // Any other session type stops the task with NotSupportedException before a trace
                // file is created or a request is sent.
                default:
                    throw new System.NotSupportedException(string.Format(@"Document type {0} not supported", _sessionType));
            }

            // FT file sagt 1..10, wir verwenden aber .net-konventions gemäss 0..9.
            switch (pk)
            {
                // Sets one '1' at index pk; for example STypCamStmt has pk 3, giving "0001000000",
                // which is position 4 in the 1-based list written to the trace.
                case 0:
                    typeByteMap = "1000000000";
                    break;

                case 1:
                    typeByteMap = "0100000000";
                    break;

                case 2:
                    typeByteMap = "0010000000";
                    break;

                case 3:
                    typeByteMap = "0001000000";
                    break;

                case 4:
                    typeByteMap = "0000100000";
                    break;

                case 5:
                    typeByteMap = "0000010000";
                    break;

                case 6:
                    typeByteMap = "0000001000";
                    break;

                case 7:
                    typeByteMap = "0000000100";
                    break;

                case 8:
                    typeByteMap = "0000000010";
                    break;

                case 9:
                    typeByteMap = "0000000001";
                    break;
            }

            // The trace starts with the exact bitmap sent as p_file_type, followed by the
            // documented meaning of each position and whether old files are included.
            string typeFileString = $@"p_file_type: '{typeByteMap}'
Documentation PostFinance:
-----
{@"
 1. Stelle ESR/ASR
 2. Stelle Debit Direct
 3. Stelle Kontoauszug
 4. Stelle Auftragsavisierung Kreditor (inkl. pain.002)
 5. Stelle Auftragsavisierung Debitor
 6. Stelle Avisierung Depot
 7. Stelle Reserve
 8. Stelle Reserve
 9. Stelle Reserve
10. Stelle Reserve"}

All files: {(_allFiles ? "old & new" : "new only")}
";

            // The bitmap trace is stored before the list request, so it exists even when that
            // request fails.
            FileDef fileDef = new FileDef { FileName = @"FTBitMap.Txt", FileExtension = @"EFi.I004" };
            CommModuleFileInfo fileInfo = new CommModuleFileInfo {
                FileId =
                    await _valnerelIntraService.CreateEmptyFile(
                                              contractDetail.Id,
                                              batchLogItem.Id,
                                              fileDef.FileName,
                                              "recData",
                                              fileDef.FileName,
                                              "recData",
                                              fileDef.FileExtension,
                                              FilePurposeDTO.Trace
                                          )
            };
            fileInfo.FullFilePath = await _valnerelIntraService.GetFilePath(fileInfo.FileId);

            await _fileManager.Write2File(fileInfo.FullFilePath, typeFileString);

            // DownloadTask does not throw. Exceptions come back as ResultCode -1 with no Data, and
            // any result other than OK ends the task as an error after the trace is written.
            CommResponse response = await DownloadTask(logGuid, typeByteMap);

            // The list response is stored as a trace whatever its result code; on a non-OK result
            // neither DownloadTask nor HttpGetDownloadTask assigns Data.
            fileDef = new FileDef { FileName = @"FileList.Txt", FileExtension = @"EFi.I005" };
            fileInfo = new CommModuleFileInfo
            {
                FileId =
                    await _valnerelIntraService.CreateEmptyFile(
                                              contractDetail.Id,
                                              batchLogItem.Id,
                                              fileDef.FileName,
                                              "recData",
                                              fileDef.FileName,
                                              "recData",
                                              fileDef.FileExtension,
                                              FilePurposeDTO.Trace
                                          )
            };
            fileInfo.FullFilePath = await _valnerelIntraService.GetFilePath(fileInfo.FileId);
            await _fileManager.Write2File(fileInfo.FullFilePath, response.Data);


            // Any list error, including 99 for an unexpected page and -1 for an exception, ends
            // the task as fatal.
            if (response.Result.ResultCode != (int)DownloadResult.RESULT_OK)
            {
                return new ExeResult
                {
                    Result = response.Result,
                    Status = ExeStatus.IspFatalError
                };
            }

            // The count comes from the list data; a missing, non-numeric, zero or negative count
            // ends the task with code 97 and IspContinue, so an empty list is not treated as an
            // error.
            string numberOfFilesString = StringUtil.ExtractSubString(response.Data, @"BEGIN_NBR_OF_FILES", @"END_NBR_OF_FILES", 0);
            int numberOfFiles = 0;
            int exitSessionFlag = 0;
            if (!int.TryParse(numberOfFilesString, out numberOfFiles) || numberOfFiles <= 0)
            {
                return new ExeResult
                {
                    Result = new Result
                    {
                        ResultCode = 97,
                        ResultDescription = "no data"
                    },
                    Status = ExeStatus.IspContinue
                };
            }

            // At most 95 accepted files are handled per run; for example a count of 120 still
            // stops the loop after the 95th accepted entry.
            if (numberOfFiles > 95)
                numberOfFiles = 95;

            // GetFiles is an iterator, so entries are parsed one at a time as the loop advances.
            var fileEnumerator = GetFiles(response.Data).GetEnumerator();
            var downloadList = new StringBuilder();
            int counter = 0;

            // counter grows only for entries that pass the format filter, so the limit caps
            // handled files, not listed entries; MoveNext runs before the counter check, so one
            // more entry is parsed once the limit is reached.
            while (fileEnumerator.MoveNext() && counter < numberOfFiles)
            {
                FileData fileData = fileEnumerator.Current;
                if (fileData == null)
                    continue;

                bool ok2DownloadThisFileFormat = false;
                // A format is accepted when it equals searchFormatType or the filter is -1;
                // formats 5 and 6 also pass for filter 8 (STypDetaAvis) and formats 7 and 8 for
                // filter 9 (STypCAMT052). A format outside 0 to 8 matches no case and is always
                // skipped.
                switch (fileData.FileFormat)
                {
                    case 0:
                        ok2DownloadThisFileFormat = searchFormatType == 0 || searchFormatType < 0;
                        break;

                    case 1:
                        ok2DownloadThisFileFormat = searchFormatType == 1 || searchFormatType < 0;
                        break;

                    case 2:
                        ok2DownloadThisFileFormat = searchFormatType == 2 || searchFormatType < 0;
                        break;

                    case 3:
                        ok2DownloadThisFileFormat = searchFormatType == 3 || searchFormatType < 0;
                        break;

                    case 4:
                        ok2DownloadThisFileFormat = searchFormatType == 4 || searchFormatType < 0;
                        break;

                    case 5:
                        ok2DownloadThisFileFormat = searchFormatType == 5 || searchFormatType < 0 || searchFormatType == 8;
                        break;

                    case 6:
                        ok2DownloadThisFileFormat = searchFormatType == 6 || searchFormatType < 0 || searchFormatType == 8;
                        break;

                    case 7:
                        ok2DownloadThisFileFormat = searchFormatType == 7 || searchFormatType < 0 || searchFormatType == 9;
                        break;

                    case 8:
                        ok2DownloadThisFileFormat = searchFormatType == 8 || searchFormatType < 0 || searchFormatType == 9;
                        break;
                }

                if (!ok2DownloadThisFileFormat)
                    continue;


                // The counter is raised before the download, so a file skipped with code 4 below
                // still counts toward the limit.
                ++counter;
                // The download request uses the listed name plus a type suffix, while
                // ConfirmDownload sends the bare listed name.
                string fileName = getFileName(fileData.FileName, fileData.FileType);

                downloadList.Append(fileName);

                CommResponse downloadFileResponse = await DownloadFileTask(fileName, fileData, logGuid, contractDetail, batchLogItem);
                // Code 4 skips the file without a server confirmation and without ending the task,
                // whether it came from the server or from the local confirmation in
                // DownloadFileTask.
                if (downloadFileResponse.Result.ResultCode == 4)
                    continue;
                    

                // Any other non-OK code ends the task at once; files handled earlier in the loop
                // are not undone.
                if (downloadFileResponse.Result.ResultCode != (int)DownloadResult.RESULT_OK)
                {
                    downloadList.Append($": not OK {downloadFileResponse.Result.ResultCode}\r\n");
                    return new ExeResult
                    {
                        Result = downloadFileResponse.Result,
                        Status = ExeStatus.IspFatalError
                    };
                }

                // exitSessionFlag is never changed in this method, so every confirmation goes out
                // with p_sess_exit=0, and only after the file was stored and confirmed locally.
                var confirmDownloadResult = await ConfirmDownload(fileData, exitSessionFlag, logGuid);
                
                if (confirmDownloadResult.ResultCode != (int) DownloadResult.RESULT_OK)
                {
                    downloadList.Append($": confirm not OK {confirmDownloadResult.ResultCode}\r\n");
                    return new ExeResult
                    {
                        Result = new Result
                        {
                            ResultCode = confirmDownloadResult.ResultCode,
                            ResultDescription = confirmDownloadResult.ResultDescription
                        },
                        Status = ExeStatus.IspFatalError
                    };
                }
                
                downloadList.Append(": OK\r\n");
            }


            // Reaching the end returns OK with IspContinue, also when no listed entry passed the
            // filter.
            return new ExeResult
            {
                Result = new Result
                {
                    ResultCode = (int)DownloadResult.RESULT_OK
                },
                Status = ExeStatus.IspContinue
            };
        }

        /// <summary>
        /// Tells the server a file was picked up, using the bare listed name and delivery number. A
        /// missing or non-numeric error number gives 99, a non-OK code takes the server message or
        /// a default text, and OK stores the returned pickup date in fileData.
        /// </summary>
        private async Task<Result> ConfirmDownload(FileData fileData, int exitSessionFlag, string logGuid)
        {
            var url = @"https://e-finance.postfinance.ch/ef/secure/fsw/onl_kdl_file.sw_file_ok";
            var requestString = $@"{url}?p_sess_id={_sessionId}&p_aunr={fileData.DeliveryNumber}&p_filename={fileData.FileName}&p_sess_exit={exitSessionFlag}";

            var encoding = Encoding.GetEncoding(@"ISO-8859-15"); 
            var httpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = requestString,
                Accept = @"*/*",
                ContentType = @"text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            var xHttpWebResponse = await _specificPlatform.HttpWebRequest.Post(httpWebRequestPar);
            // A null response becomes an empty string, which has no error marker and so leads to
            // code 99 below.
            var xmlRes = xHttpWebResponse?.XmlData ?? string.Empty;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xmlRes);

            var resultCodeString = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_NUMB", @"END_ERROR_NUMB", 0);

            var result = new Result();

            if (string.IsNullOrEmpty(resultCodeString))
            {
                result.ResultCode = 99;
                result.ResultDescription = @"Unexpected page received! <ErrorCode>";
                return result;
            }

            if (!int.TryParse(resultCodeString, out int resultCode))
            {
                result.ResultCode = 99;
                result.ResultDescription = @"Unexpected page received! <ErrorCode> Not an integer.";
                return result;
            }

            result.ResultCode = resultCode;
            if (result.ResultCode != (int)DownloadResult.RESULT_OK)
            {
                result.ResultDescription = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_MSG", @"END_ERROR_MSG", 0);
                if (string.IsNullOrWhiteSpace(result.ResultDescription))
                    result.ResultDescription = @"unknown error. (default error text)";
            }
            else
            {
                fileData.PickupDate = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ABHOLDATUM", @"END_ABHOLDATUM", 0);
            }

            return result;
        }

        /// <summary>
        /// Downloads one listed file, stores it under an extension chosen by its format, confirms
        /// it through FileManager and returns that confirmation as the result; on a server error it
        /// returns before anything is stored.
        /// </summary>
        private async Task<CommResponse> DownloadFileTask(
            string fileName,
            FileData fileData,
            string logGuid,
            ContractDetailDTO contractDetail,
            BatchLogItemDTO batchLogItem
        )
        {

            var url = @"https://e-finance.postfinance.ch/ef/secure/fsw/appl/download/file";
            // Sent with Method Post, the parameters in the query string and an empty body, while
            // the list and confirm requests use Get.
            var requestString = $@"{url}?p_sess_id={_sessionId}&p_filename={fileData.FileName}&p_aunr={fileData.DeliveryNumber}&p_file_typ={fileData.FileType}";


            // Only the masked URL is logged; the response below is logged in full.
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, MaskSessionId(requestString));

            var encoding = Encoding.GetEncoding(@"ISO-8859-15");
            var httpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Post,
                Url = requestString,
                Accept = @"*/*",
                ContentType = @"text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            var xHttpWebResponse = await _specificPlatform.HttpWebRequest.Post(httpWebRequestPar);
            var xmlRes = xHttpWebResponse?.XmlData ?? string.Empty;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xmlRes);


            var resultCodeString = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_NUMB", @"END_ERROR_NUMB", 0);

            var res = new CommResponse { Result = new Result() };

            if (string.IsNullOrEmpty(resultCodeString))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = @"Unexpected page received! <ErrorCode>";
                return res;
            }

            if (!int.TryParse(resultCodeString, out int resultCode))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = @"Unexpected page received! <ErrorCode> Not an integer.";
                return res;
            }

            res.Result.ResultCode = resultCode;
            if (res.Result.ResultCode != (int)DownloadResult.RESULT_OK)
            {
                res.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_MSG", @"END_ERROR_MSG", 0);
                if (string.IsNullOrWhiteSpace(res.Result.ResultDescription))
                    res.Result.ResultDescription = @"unknown error. (default error text)";
                return res;
            }

            // The file content is the text between BEGIN_FILE and END_FILE, searched from the
            // start of the response.
            res.Data = StringUtil.ExtractSubString(xmlRes, @"BEGIN_FILE", @"END_FILE", 0);

            string fileExtension = string.Empty;
            // Formats 5, 7 and 8 get fixed extensions, formats 0 to 4 and 6 the FileManager
            // default of a matching session type, and any other format PFFF plus its number, so
            // format 12 gives "PFFF.12".
            switch (fileData.FileFormat)
            {
                case 0:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypListeZE, contractDetail);
                    break;

                case 1:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypListeZB, contractDetail);
                    break;

                case 2:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypListeGeb, contractDetail);
                    break;

                case 3:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypListeAva, contractDetail);
                    break;

                case 4:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypCamAvisDeb, contractDetail);
                    break;

                case 5:
                    fileExtension = @"940.TAR.GZ";
                    break;

                case 6:
                    fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.STypDetaAvis, contractDetail);
                    break;

                case 7:
                    fileExtension = @"PFISO.XML";
                    break;

                case 8:
                    fileExtension = @"PFISO.TAR.GZ";
                    break;

                default:
                    fileExtension = $@"PFFF.{fileData.FileFormat}";
                    break;
            }

            var fileInfo = new CommModuleFileInfo
            {
                FileId = 
                    await _valnerelIntraService.CreateEmptyFile(
                        contractDetail.Id,
                        batchLogItem.Id,
                        fileName,
                        @"recData",
                        fileName,
                        @"recData",
                        fileExtension,
                        FilePurposeDTO.DownloadData
                    )
            };
            fileInfo.FullFilePath = await _valnerelIntraService.GetFilePath(fileInfo.FileId);

            // Formats 0 to 2 are written as text; every other format drops the first character of
            // the content and turns the rest back into bytes with the same single-byte ISO-8859-15
            // encoding used to read the response, one byte per character, before copying it into
            // storage.
            switch (fileData.FileFormat)
            {
                case 0:
                case 1:
                case 2:
                    await _fileManager.Write2File(fileInfo.FullFilePath, res.Data);
                    break;

                default:
                {
                    var inputstream = new System.IO.MemoryStream(encoding.GetBytes(res.Data.Substring(1)));
                    await _fileManager.CopyStreamToLocalStorage(inputstream, fileInfo.FullFilePath, true);
                    break;
                }
            }

            // The local confirmation result replaces the server result, so ExecuteTask decides on
            // the local outcome.
            var resultConfirm = await _fileManager.ConfirmReceivedFile(logGuid, fileInfo);
            res.Result = resultConfirm;

            return res;
        }


        /// <summary>
        /// One entry of the file list; numeric fields are 0 when their marker is missing or not
        /// numeric, because int.TryParse sets its output to 0 on failure.
        /// </summary>
        private class FileData
        {
            public string FileName { get; set; }
            public int FileType { get; set; }
            public int FileFormat { get; set; }
            public string DeliveryNumber { get; set; }
            public int NumberOfRecords { get; set; }
            public int FileStatus { get; set; }
            public string CreatedDate { get; set; }
            /// <summary>
            /// Filled from the list and overwritten by ConfirmDownload with the date the server
            /// returns on a successful confirmation.
            /// </summary>
            public string PickupDate { get; set; }
        }

        /// <summary>
        /// Appends ".v11" for file type 0, ".g11" for type 1 and nothing otherwise; for example
        /// "ABC" of type 1 becomes "ABC.g11".
        /// </summary>
        private string getFileName(string fileName, int fileType)
        {
            string fileTypeExtension = string.Empty;
            switch (fileType)
            {
                case 0:
                    fileTypeExtension = @".v11";
                    break;

                case 1:
                    fileTypeExtension = @".g11";
                    break;
            }

            return $@"{fileName}{fileTypeExtension}";
        }

        /// <summary>
        /// Each occurrence of the entry marker (not a longer field marker) starts a new entry, and
        /// fields are searched from that position onward. An empty data string yields no entries.
        /// </summary>
        private IEnumerable<FileData> GetFiles(string data)
        {
            int nextIndex = IndexOfEntryMarker(data, 0);
            while (nextIndex >= 0)
            {
                var fileData = new FileData
                {
                    FileName = StringUtil
                            .ExtractSubString(data, @"BEGIN_FILE_NAME", @"END_FILE_NAME", nextIndex)
                            .Replace("\r", "").Replace("\n", "").Trim()
                };
                int fileType;
                // The one local fileType receives each numeric field in turn; every TryParse
                // overwrites it, so no value carries over to the next field.
                int.TryParse(StringUtil.ExtractSubString(data, @"BEGIN_FILETYP", @"END_FILETYP", nextIndex), out fileType); fileData.FileType = fileType;
                int.TryParse(StringUtil.ExtractSubString(data, @"BEGIN_FILE_FORMAT", @"END_FILE_FORMAT", nextIndex), out fileType); fileData.FileFormat = fileType;
                fileData.DeliveryNumber = StringUtil.ExtractSubString(data, @"BEGIN_AUNR", @"END_AUNR", nextIndex).Replace("\r", "").Replace("\n", "").Trim();
                int.TryParse(StringUtil.ExtractSubString(data, @"BEGIN_ANZ_RECORDS", @"END_ANZ_RECORDS", nextIndex), out fileType); fileData.NumberOfRecords = fileType;
                int.TryParse(StringUtil.ExtractSubString(data, @"BEGIN_FILE_STATUS", @"END_FILE_STATUS", nextIndex), out fileType); fileData.FileStatus = fileType;
                fileData.CreatedDate = StringUtil.ExtractSubString(data, @"BEGIN_ERSTELLDATUM", @"END_ERSTELLDATUM", nextIndex).Replace("\r", "").Replace("\n", "").Trim();
                fileData.PickupDate = StringUtil.ExtractSubString(data, @"BEGIN_ABHOLDATUM", @"END_ABHOLDATUM", nextIndex).Replace("\r", "").Replace("\n", "").Trim();

                // Adding 10, the length of BEGIN_FILE, starts the search after the current marker;
                // a full match was found, so this index never passes the end of data. The next
                // marker is located before the current entry is handed out.
                nextIndex = IndexOfEntryMarker(data, nextIndex + 10);

                yield return fileData;
            }
        }

        /// <summary>
        /// Finds the next BEGIN_FILE whose following character is not '_', a letter or a digit, so
        /// BEGIN_FILE_NAME, BEGIN_FILE_FORMAT, BEGIN_FILE_STATUS and BEGIN_FILETYP are passed over;
        /// a marker at the very end of the text is accepted, and -1 means none is left.
        /// </summary>
        private static int IndexOfEntryMarker(string data, int startIndex)
        {
            int index = data.IndexOf(@"BEGIN_FILE", startIndex);
            // For "BEGIN_FILETYP" the character at index + 10 is 'T', so the search resumes ten
            // characters further on.
            while (index >= 0 && index + 10 < data.Length && (data[index + 10] == '_' || char.IsLetterOrDigit(data[index + 10])))
                index = data.IndexOf(@"BEGIN_FILE", index + 10);
            return index;
        }

        /// <summary>
        /// Wraps the list request so an exception becomes a result with code -1 and a description
        /// holding the log guid and the exception message, instead of reaching ExecuteTask.
        /// </summary>
        private async Task<CommResponse> DownloadTask(string logGuid, string typeByteMap)
        {
            ExceptionDispatchInfo capturedException = null;

            CommResponse res;
            try
            {
                res = await HttpGetDownloadTask(logGuid, typeByteMap);

            }
            catch (Exception exc)
            {
                capturedException = ExceptionDispatchInfo.Capture(exc);

                res = new CommResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = $@"LogGuid = ""{logGuid}"" Exception in Download.DownloadTask: Message = ""{exc.Message}"""
                    }
                };
            }

            // The captured exception is logged as fatal after the catch block ends and is not
            // thrown again.
            if (capturedException?.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in Download.DownloadTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Requests the file list: p_file_type carries the bitmap, and p_file_status is 0 when all
        /// files are wanted and 1 for new files only.
        /// </summary>
        private async Task<CommResponse> HttpGetDownloadTask(string logGuid, string typeByteMap)
        {
            var url = @"https://e-finance.postfinance.ch/ef/secure/fsw/onl_kdl_file.sw_file_list_get";
            var requestString = $@"{url}?p_sess_id={_sessionId}&p_file_type={typeByteMap}&p_file_status={(_allFiles ? 0 : 1)}";

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\"", logGuid, MaskSessionId(requestString));


            var encoding = Encoding.GetEncoding(@"ISO-8859-15");
            var httpWebRequestPar = new XHttpWebRequestPar
            {
                Method = HttpMethod.Get,
                Url = requestString,
                Accept = @"*/*",
                ContentType = @"text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };

            var xHttpWebResponse = await _specificPlatform.HttpWebRequest.Post(httpWebRequestPar);
            var xmlRes = xHttpWebResponse?.XmlData ?? string.Empty;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, xmlRes);


            // Starts as OK and is replaced below by 99 or by the server's code; only an OK code
            // from the server leads to Data being set from the text between BEGIN_DATA and
            // END_DATA.
            var res = new CommResponse { Result = new Result { ResultCode = (int)DownloadResult.RESULT_OK } };

            var resultCodeString = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_NUMB", @"END_ERROR_NUMB", 0);

            if (string.IsNullOrEmpty(resultCodeString))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = @"Unexpected page received! <ErrorCode>";
                return res;
            }

            if (!int.TryParse(resultCodeString, out int resultCode))
            {
                res.Result.ResultCode = 99;
                res.Result.ResultDescription = @"Unexpected page received! <ErrorCode> Not an integer.";
                return res;
            }

            res.Result.ResultCode = resultCode;
            if (res.Result.ResultCode != (int)DownloadResult.RESULT_OK)
            {
                res.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_MSG", @"END_ERROR_MSG", 0);
                if (string.IsNullOrWhiteSpace(res.Result.ResultDescription))
                    res.Result.ResultDescription = @"unknown error. (default error text)";
                return res;
            }

            res.Data = StringUtil.ExtractSubString(xmlRes, @"BEGIN_DATA", @"END_DATA", 0);


            return res;
        }

        /// <summary>
        /// Replaces every occurrence of the session id with "***", so "p_sess_id=abc&amp;p_aunr=7"
        /// becomes "p_sess_id=***&amp;p_aunr=7"; the guard is needed because string.Replace throws
        /// on an empty old value, and a null URL is returned unchanged.
        /// </summary>
        private string MaskSessionId(string requestString)
        {
            if (string.IsNullOrEmpty(_sessionId) || requestString == null)
                return requestString;

            return requestString.Replace(_sessionId, "***");
        }

    }
}
