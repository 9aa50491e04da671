/*
 * Uploads a DTA payment file for one batch item to the bank over HTTPS and records the bank's
 * answer. ExecuteTask fetches the file and an ini path through FileManager. UploadTask then builds
 * a multipart form in GetHttpMessageTask, posts it in HttpPostTask and parses the reply in
 * GetUploadResponse, turning any exception on that path into result code -1. The file body is
 * cleaned line by line to a restricted character set and padded to fixed 128-character records.
 * The upload alias comes from a per-hour counter kept in the ini file. A successful reply writes a
 * new session id onto the login result received from the job, and the returned payload is attached
 * to the item as a received file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.SessionTypes
{
    public class DtaUploadHandler : ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;

        private readonly FileManager _fileManager;

        private readonly IValnerelLogManager _valnerelLogger;

        private readonly LogType _logType;

        private readonly AlsariaParams _sellazaParams;

        private readonly AlsariaContractDTO _contract;

        private readonly BaseLoginResult _loginResult;

        private readonly string _languageCode;

        /// <summary>
        /// Multipart boundary. The Content-Type header in HttpPostTask repeats this text literally,
        /// so both must change together or the bank cannot split the body.
        /// </summary>
        private const string Boundary = "xxx_mp_boundary_xxx";

        public DtaUploadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, 
            LogType logType, AlsariaParams sellazaParams, SessionTypeDTO sessionType, AlsariaContractDTO contract, BaseLoginResult loginResult, string languageCode)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _contract = contract;
            _loginResult = loginResult;
            _languageCode = languageCode;

            
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The ini file holds the alias counter that GetUniqueDtaAlias reads and writes for
            // each bank and contract.
            var iniFilePath = await _fileManager.GetIniFilePath(logGuid, contractDetail, "Alsaria.ini");
            var exeResult = new ExeResult();
            
            var fileInfo = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Do upload\"", logGuid);
            // Failures inside the upload do not throw; they come back as result code -1. The two
            // FileManager calls above are outside that protection and can still throw.
            var uploadResult = await UploadTask(logGuid, fileInfo, iniFilePath, contractDetail.Number);

            if (uploadResult.Result.ResultCode == 0)
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Upload is successful - out of the loop\"", logGuid);
            }

            // On success XmlResponse holds only the FILE element's content. On a bank error or an
            // unreadable STATUS it is still the whole raw reply, and either one is saved as a
            // received response file. After an exception it is null, so nothing is saved.
            if (!string.IsNullOrEmpty(uploadResult.XmlResponse))
            {
                var responseFileName = await _fileManager.GenerateResponseFileNameTask("ALSARIA", fileInfo.ValnerelFileInfo.OriginalName, "txt");
                if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, responseFileName, uploadResult.XmlResponse, "AUTO.PTK.SELLAZA", FilePurposeDTO.Received))
                {
                    await _valnerelLogger.ErrorTask(_logType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
                    // Failing to attach the file leaves the result code unchanged and only extends
                    // the description.
                    uploadResult.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";

                }
            }

            exeResult.Result.ResultCode = uploadResult.Result.ResultCode;
            exeResult.Result.ResultDescription = uploadResult.Result.ResultDescription;
            // Only code 0 counts as success; -1, 9 and any nonzero bank status all give IspFailed.
            exeResult.Status = uploadResult.Result.ResultCode == 0 ? ExeStatus.IspSuccess : ExeStatus.IspFailed;

            return exeResult;
        }

        /// <summary>
        /// Catches every exception from building and posting the request. The exception is logged
        /// after the catch blocks and not rethrown, and the caller gets ResultCode -1 with the
        /// message in the description.
        /// </summary>
        private async Task<UploadResponse> UploadTask(string logGuid, FileInfoExt fileInfo, string iniFilePath, string contractNumber)
        {
            ExceptionDispatchInfo capturedException = null;
            UploadResponse result;
            try
            {
                var uploadContext = await HttpPostTask(logGuid, fileInfo, iniFilePath, contractNumber);
                result = GetUploadResponse(logGuid, uploadContext);
            }
            catch (WebException ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                result = new UploadResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = $"LogGuid = \"{logGuid}\" WebException in DtaUploadHandler.UploadTask: Message = \"{ex.Message}\""
                    }
                };
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                result = new UploadResponse
                {
                    Result = new Result
                    {
                        ResultCode = -1,
                        ResultDescription = $"LogGuid = \"{logGuid}\" Exception in DtaUploadHandler.UploadTask: Message = \"{ex.Message}\""
                    }
                };
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in DtaUploadHandler.UploadTask: ", logGuid);
            }

            return result;
        }

        /// <summary>
        /// Reads the reply by plain tag search rather than an XML parser. STATUS must be exactly
        /// five characters, and the four characters after the first must parse as an integer. For
        /// example, a five-character value ending in 0012 gives result code 12. An empty or missing
        /// STATUS, or one of any other length, gives code 9.
        /// </summary>
        private UploadResponse GetUploadResponse(string logGuid, UploadContext context)
        {
            var result = new UploadResponse
            {
                Result = new Result(),
                XmlResponse = context.XmlResponse,
                Request = context.Request
            };

            var responseStr = context.XmlResponse;

            var statusStr = StringUtil.ExtractSubString(responseStr, "<STATUS>", "</STATUS>", 0);
            if (string.IsNullOrWhiteSpace(statusStr))
            {
                result.Result.ResultCode = 9;
                result.Result.ResultDescription = $"Unexpected page received. (ALSARIA::GetKtoOverview)";
                return result;
            }

            if (statusStr.Length != 5)
            {
                result.Result.ResultDescription = $"Unknown STATUS: '{statusStr}'";
                result.Result.ResultCode = 9;
                return result;
            }

            if (!int.TryParse(statusStr.Substring(1), out int statusCode))
            {
                result.Result.ResultDescription = $"Unknown STATUS: '{statusStr}'";
                result.Result.ResultCode = 9;
                return result;
            }

            var errorMessage = StringUtil.ExtractSubString(responseStr, "<ERR_MSG>", "</ERR_MSG>", 0);

            var dtaResult = StringUtil.ExtractSubString(responseStr, "<FILE>", "</FILE>", 0);
            var sessionId = StringUtil.ExtractSubString(responseStr, "<SID>", "</SID>", 0);

            result.Result.ResultCode = statusCode;
            // Only on status 0 does the FILE content replace the raw reply and the SID get written
            // onto the login result, so later forms built from that result carry the new id. On
            // any other status the bank's ERR_MSG becomes the description.
            if (statusCode == 0)
            {
                result.XmlResponse = dtaResult;
                _loginResult.SessionId = sessionId;
            }
            else
            {
                result.Result.ResultDescription = errorMessage;
            }

            return result;
        }

        private async Task<UploadContext> HttpPostTask(string logGuid, FileInfoExt fileInfo, string iniFilePath, string contractNumber)
        {
            var httpBody = await GetHttpMessageTask(fileInfo, iniFilePath, contractNumber);
            return await HttpPostTask(logGuid, httpBody);
        }

        private async Task<string> GetHttpMessageTask(FileInfoExt fileInfo, string iniFilePath, string contractNumber)
        {
            // Runs before the form is built, so every upload attempt advances the ini counter,
            // even one whose post later fails.
            var newFileName = GetUniqueDtaAlias(iniFilePath, contractNumber);

            // Holds the whole converted file body as concatenated fixed-length records, not a
            // single line.
            var headerLine = GetContent(fileInfo.ContentBytes);

            var form = new MultipartFormDataContent(Boundary);

            // Each text part has its Content-Type header removed, so it carries only the
            // Content-Disposition that form.Add sets with the quoted field name.
            var stringContent = new StringContent("DTASEND");
            stringContent.Headers.Remove("Content-Type");
            form.Add(stringContent, "\"FUNCTION\"");

            stringContent = new StringContent(_sellazaParams.BankName);
            stringContent.Headers.Remove("Content-Type");
            form.Add(stringContent, "\"BANK\"");

            stringContent = new StringContent(_languageCode);
            stringContent.Headers.Remove("Content-Type");
            form.Add(stringContent, "\"LANGUAGE\"");

            // The session id from the login, or the one written there by an earlier successful
            // upload on the same login result.
            stringContent = new StringContent(_loginResult.SessionId);
            stringContent.Headers.Remove("Content-Type");
            form.Add(stringContent, "\"VTX_SID\"");

            stringContent = new StringContent(newFileName);
            stringContent.Headers.Remove("Content-Type");
            form.Add(stringContent, "\"ALIAS\"");

            // The characters ReplaceCharacters leaves are taken from its target and allowed
            // strings, which are plain ASCII, so ISO-8859-1 turns each one into one byte.
            var streamContent = new StreamContent(new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(headerLine)));
            streamContent.Headers.Remove("Content-Type");
            streamContent.Headers.Add("Content-Type", "text/plain");
            // The file part's disposition is set by hand with a quoted name and file name; the
            // file name is the alias from GetUniqueDtaAlias.
            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"FILE\"",
                FileName = "\"" + newFileName + "\""
            };

            form.Add(streamContent, "\"FILE\"", newFileName);

            // The multipart bytes are turned back into a string with the same single-byte
            // encoding. HttpPostTask then sends this string with ISO-8859-1 as the request
            // encoding, which reproduces the same bytes.
            return Encoding.GetEncoding("ISO-8859-1").GetString(await form.ReadAsByteArrayAsync());
        }

        /// <summary>
        /// Decodes the file as windows-1252, splits it on CRLF and drops empty lines. Each line is
        /// then cleaned and right-padded with spaces to 128 characters, and the records are joined
        /// with no separator. For example, lines of 100 and 128 characters get 28 and 0 spaces and
        /// give a 256-character body. A line longer than 128 is not cut, and a file using bare LF
        /// stays one line.
        /// </summary>
        private string GetContent(byte[] contentBytes)
        {
            var inputLines = new StreamReader(new MemoryStream(contentBytes), Encoding.GetEncoding("windows-1252")).ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            var sb = new StringBuilder();
            foreach (var lineStr in inputLines)
            {
                var charArray = lineStr.ToCharArray();
                var result = ReplaceCharacters(charArray);
                while (result.Length < 128)
                {
                    result += " ";
                }

                sb.Append(result);
            }

            return sb.ToString();
        }

        private string ReplaceCharacters(char[] line)
        {
            // Each character found in source is replaced by the character at the same index in
            // target, so the two strings must stay aligned position by position. This lookup runs
            // before the allowed-set check.
            const string source = "š™Ž\u0081”„‚Š\u00A0…Œ‡ˆ“!\"$%&*;=@€ƒ†‰\u008D‹\u008F\u0090•–—˜¡¢£¤¥";
            const string target = "UOAuoaeeaaiceo    +    CaaeiiAEouuyiounN";

            for (var i = 0; i < line.Length; i++)
            {
                var idx = source.IndexOf(line[i]);
                if (idx >= 0)
                {
                    line[i] = target[idx];
                }
                else
                {
                    // A character found neither in the lookup string nor in this allowed set
                    // becomes a space. An ASCII letter or digit passes unchanged, while a tab
                    // becomes a space.
                    if ("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 '()+,-./:?".IndexOf(line[i]) < 0)
                    {
                        line[i] = ' ';
                    }
                }
            }

            // The array is edited in place; it is the copy made by ToCharArray, not the original
            // line.
            return new string(line);
        }

        /// <summary>
        /// Builds the alias from the current hour as yyMMddHH plus a three-digit counter, kept per
        /// bank id and contract number in the ini file. The counter restarts at 000 whenever the
        /// stored hour differs from the current one. Within the same hour it is the stored
        /// lastDtaNr plus one, so a stored 004 yields the hour string followed by .005. A
        /// non-numeric stored counter makes int.Parse throw, which UploadTask reports as code -1.
        /// From 1000 on, D3 prints four digits.
        /// </summary>
        private string GetUniqueDtaAlias(string iniFilePath, string contractNumber)
        {
            var currentTime = DateTime.Now.ToString("yyMMddHH");

            var section = string.Format("{0}|{1}", _sellazaParams.BankId, contractNumber);
            var nr = 0;

            var lastDtaId = _specificPlatform.ConfigManager.GetProfileValue(section, "lastDtaId", "", iniFilePath);
            if (currentTime == lastDtaId)
            {
                lastDtaId = _specificPlatform.ConfigManager.GetProfileValue(section, "lastDtaNr", "0", iniFilePath);
                nr = int.Parse(lastDtaId) + 1;
            } 
            
            var dtaIdNr = string.Format("{0:D3}", nr);

            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastDtaId", currentTime, iniFilePath);
            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastDtaNr", dtaIdNr, iniFilePath);

            return string.Format("{0}.{1:D3}", currentTime, nr);
        }

        /// <summary>
        /// Sends the prepared body through the platform's HttpWebRequest with no explicit timeout.
        /// Proxy credentials are attached only when a proxy user is set.
        /// </summary>
        private async Task<UploadContext> HttpPostTask(string logGuid, string httpBody)
        {
            var context = new UploadContext
            {
                Request = httpBody
            };

            var encoding = Encoding.GetEncoding("ISO-8859-1");

            int? timeout = null;
            ICredentials credentials = null;
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                credentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }

            var composedUrl = $"https://{_sellazaParams.BaseUrl}{_sellazaParams.Url}";
            // The full multipart body, file content included, is written to the log at info level.
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Url = \"{1}\" RequestMessage = \"{2}\"", logGuid, composedUrl, httpBody);

            var par = new XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.POST,
                Url = composedUrl,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = credentials,
                Timeout = timeout,
                UserAgent = _sellazaParams.UserAgent,
                ContentType = "multipart/form-data; boundary=xxx_mp_boundary_xxx",
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                Message = httpBody,
                Accept = "*/*",
                Expect100Continue = false
            };

            var javaScriptResponse = await _specificPlatform.HttpWebRequest.Post(par);

            // A null response becomes an empty reply, which GetUploadResponse then reports as code
            // 9 because no STATUS is found.
            var resData = javaScriptResponse?.XmlData ?? string.Empty;
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, resData);
            context.XmlResponse = resData;

            return context;
        }

        public bool SetSessionInactive { get; private set; }
    }
}
