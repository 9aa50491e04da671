/*
 * Maps receive session types and contract types to local file names and extensions, and performs
 * local file reads, writes, appends, deletes and moves through the platform file manager. It also
 * registers, downloads and attaches files through the intra service, and picks unused response
 * file names by probing numbered candidates. Most methods catch their own exceptions, log them and
 * return false, null, an empty string or an error code instead of throwing. A received file
 * usually goes CreateFile4DownloadedContentTask (service record and target path), then content is
 * written to that path, then ConfirmReceivedFile updates the record. ConfirmReceivedFile drops the
 * record if its recorded size is zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using File = System.IO.File;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.IO
{
    /// <summary>
    /// Holds only the injected services and the log type, with no per-call state, so its methods do
    /// not depend on being called in any order. Every public method works against the same platform
    /// file manager and intra service given to the constructor.
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// Used only by GetFileContent and the Write2File family; the other methods log through
        /// _valnerelLogger tagged with _logType instead.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Set from specificPlatform.FileManager, so it is the same object the response-name
        /// generators reach through _specificPlatform.FileManager.
        /// </summary>
        private readonly IFileManager _fileManager;

        /// <summary>
        /// Service that creates file records, resolves their storage paths, downloads content,
        /// attaches files and saves batch log items.
        /// </summary>
        private readonly IValnerelIntraService _valnerelIntra;
        /// <summary>
        /// Kept for its FileCompression helpers, used by WriteOrAppendArchiveContentsToFile, and
        /// its FileManager.
        /// </summary>
        private readonly IHelperManager _specificPlatform;
        /// <summary>
        /// Every log call below passes _logType first, so all entries from one instance share the
        /// type chosen at construction.
        /// </summary>
        private IValnerelLogManager _valnerelLogger;
        private LogType _logType;

        /// <summary>
        /// specificPlatform must be non-null because its LogManager and FileManager are read here;
        /// the other arguments are stored as given and only used later.
        /// </summary>
        public FileManager(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType)
        {
            _valnerelIntra = valnerelIntra;
            _logger = specificPlatform.LogManager.GetLogger(typeof(FileManager).FullName);
            _fileManager = specificPlatform.FileManager;
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
        }

        /// <summary>
        /// Starts from GetDefaultFileExtension and then sets the name, and often the extension
        /// again, per session type. Example: RcvMt940 gives name "MT940.txt" and keeps extension
        /// "940" from the default map. Any unlisted type n gives "Receive.Session.n.Txt" with
        /// extension "TXT". Every path builds and returns a new FileDef, so the result is never
        /// null.
        /// </summary>
        private static FileDef GetFileDef(SessionTypeDTO sessionType, ContractDetailDTO contractDetail)
        {
            var res = new FileDef();
            // Computed before the switch so the RcvDocLoc case can test whether the contract type
            // supplied an extension of its own.
            res.FileExtension = GetDefaultFileExtension(sessionType, contractDetail);
            // get the file name
            switch (sessionType)
            {
                case SessionTypeDTO.RcvMt940:
                    res.FileName = "MT940.txt";
                    break;
                case SessionTypeDTO.RcvEsr:
                    res.FileName = "ESRBVR.txt";
                    break;
                case SessionTypeDTO.RcvDd:
                    res.FileName = "DD-Response.txt";
                    break;
                case SessionTypeDTO.RcvMt571:
                    res.FileName = "MT571.txt";
                    break;
                case SessionTypeDTO.RcvEuroEsr:
                    res.FileName = "EuroESR.txt";
                    break;
                case SessionTypeDTO.RcvAvis:
                    res.FileName = "Avis.tar.gz";
                    break;
                case SessionTypeDTO.RcvExc:
                    res.FileName = "ExchRate.Del";
                    break;
                case SessionTypeDTO.RcvPtk:
                    res.FileName = "Ptk.txt";
                    break;
                case SessionTypeDTO.RcvMt942Int:
                    res.FileName = "MT942Int.txt";
                    break;
                case SessionTypeDTO.RcvAcc:
                    res.FileName = "AccS.tar.gz";
                    break;
                case SessionTypeDTO.RcvMt942Vm:
                    res.FileName = "MT942Vm.txt";
                    break;
                case SessionTypeDTO.RcvDocLoc:
                    // Example: a contract type for which GetDefaultFileExtension leaves the string
                    // empty ends up as Content.xml with extension "xml".
                    res.FileName = "Content.xml";
                    // Only contract types without their own document extension take the XML one.
                    if (string.IsNullOrEmpty(res.FileExtension))
                    {
                        res.FileExtension = "xml";
                    }
                    // For this contract type the PDF name and extension replace the XML name and
                    // the default extension.
                    if (contractDetail.Type == ContractTypeDTO.Avaloq)
                    {
                        res.FileName = "Content.pdf";
                        res.FileExtension = "pdf";
                    }
                    break;
                // Each extension assigned from here down to RcvCamt052 equals what
                // GetDefaultFileExtension already returned for the same type, so these lines
                // restate the default. RcvAck is the exception: the default map has no case for
                // it, so "ACK" here is its only extension.
                case SessionTypeDTO.RcvMt513:
                    res.FileExtension = "513";
                    res.FileName = "MT513.txt";
                    break;
                case SessionTypeDTO.RcvMt514:
                    res.FileExtension = "515";
                    res.FileName = "MT514.txt";
                    break;
                case SessionTypeDTO.RcvMt535:
                    res.FileExtension = "535";
                    res.FileName = "MT535.txt";
                    break;
                case SessionTypeDTO.RcvMt536:
                    res.FileExtension = "536";
                    res.FileName = "MT536.txt";
                    break;
                case SessionTypeDTO.RcvMt940Multi:
                    res.FileExtension = "940";
                    res.FileName = "MT940Multi.txt";
                    break;
                case SessionTypeDTO.RcvMt942Multi:
                    res.FileExtension = "942";
                    res.FileName = "MT942Multi.txt";
                    break;
                case SessionTypeDTO.RcvRdt:
                    res.FileExtension = "RDT";
                    res.FileName = "RecDataTypes.xml";
                    break;
                case SessionTypeDTO.RcvDov:
                    res.FileExtension = "DOV";
                    res.FileName = "DocOverwiew.xml";
                    break;
                case SessionTypeDTO.RcvSfl:
                    res.FileExtension = "SFL";
                    res.FileName = "SentFiles.xml";
                    break;
                case SessionTypeDTO.RcvMessage:
                    res.FileExtension = "ELINK.MSG";
                    res.FileName = "Message.txt";
                    break;
                case SessionTypeDTO.RcvPtkMulti:
                    res.FileExtension = "PTKMULTI";
                    res.FileName = "ProtMulti.xml";
                    break;
                case SessionTypeDTO.RcvPain002Iso:
                    res.FileExtension = "PAIN.002";
                    res.FileName = "Pain002.xml";
                    break;
                case SessionTypeDTO.RcvCamtMt940001V02Iso:
                    res.FileExtension = "CAMT.053";
                    res.FileName = "Camt053.xml";
                    break;
                case SessionTypeDTO.RcvCamtMt900001V02Iso:
                    res.FileExtension = "CAMT.054";
                    res.FileName = "Camt054.xml";
                    break;
                case SessionTypeDTO.RcvCamt052:
                    res.FileExtension = "CAMT.052";
                    res.FileName = "Camt052.xml";
                    break;
                case SessionTypeDTO.RcvAck:
                    res.FileExtension = "ACK";
                    res.FileName = "Ack.txt";
                    break;
                // Also reached by session types that GetDefaultFileExtension does map, such as
                // RcvPowerPlatform ("566"). For those, the mapped extension is overwritten with
                // "TXT" here.
                default:
                    res.FileExtension = "TXT";
                    res.FileName = $"Receive.Session.{(int)sessionType}.Txt";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Public and static, so callers can get the extension without a file record. Any session
        /// type without a case returns the empty string, as do the types explicitly mapped to "".
        /// contractDetail is read only for RcvDocLoc and the signature group, so a null
        /// contractDetail throws only for those session types.
        /// </summary>
        public static string GetDefaultFileExtension(SessionTypeDTO sessionType, ContractDetailDTO contractDetail)
        {
            var res = string.Empty;
            switch (sessionType)
            {
                case SessionTypeDTO.RcvMt940:
                    res = "940";
                    break;
                case SessionTypeDTO.RcvEsr:
                    res = "ESR";
                    break;
                case SessionTypeDTO.RcvDd:
                    res = "DDA";
                    break;
                case SessionTypeDTO.RcvMt571:
                    res = "571";
                    break;
                case SessionTypeDTO.RcvEuroEsr:
                    res = "EUROESR";
                    break;
                case SessionTypeDTO.RcvAvis:
                    res = "AVIS.TAR.GZ";
                    break;
                case SessionTypeDTO.RcvExc:
                    res = "EXCH";
                    break;
                case SessionTypeDTO.RcvPtk:
                    res = "PTK";
                    break;
                case SessionTypeDTO.RcvMt942Int:
                    res = "942.INT";
                    break;
                case SessionTypeDTO.RcvAcc:
                    res = "ACCSTMTS.XML.TAR.GZ";
                    break;
                case SessionTypeDTO.RcvMt942Vm:
                    res = "942.VM";
                    break;
                case SessionTypeDTO.RcvDocLoc:
                    // The two payment contract types hit empty cases, and any contract type not
                    // listed matches nothing; both leave res empty. GetFileDef then turns that
                    // empty value into "xml".
                    switch (contractDetail.Type)
                    {
                        case ContractTypeDTO.CsPaymentFile:
                            break;
                        case ContractTypeDTO.CsPaymentMultiDebit:
                            break;
                        case ContractTypeDTO.MiroTroBanking:
                            res = "EDOC.CONTENT.SELLAZA";
                            break;
                        case ContractTypeDTO.EFinance:
                            res = "PF.PDF";
                            break;
                        case ContractTypeDTO.InterSystem:
                            // The bank id is compared as the exact string "1". Example: BankId "1"
                            // gives "PF.PDF"; "01", null or any other value gives
                            // "EDOC.CONTENT.CS".
                            res = contractDetail.BankId == "1" ? "PF.PDF" : "EDOC.CONTENT.CS";
                            break;
                        case ContractTypeDTO.DirectNet:
                            res = "DXI.PDF";
                            break;
                        case ContractTypeDTO.Avaloq:
                            res = "AQ.PDF";
                            break;
                    }
                    break;
                case SessionTypeDTO.RcvMt513:
                    res = "513";
                    break;
                case SessionTypeDTO.RcvMt514:
                    res = "515";
                    break;
                case SessionTypeDTO.RcvMt535:
                    res = "535";
                    break;
                case SessionTypeDTO.RcvMt536:
                    res = "536";
                    break;
                case SessionTypeDTO.RcvMt940Multi:
                    res = "940";
                    break;
                case SessionTypeDTO.RcvMt942Multi:
                    res = "942";
                    break;
                case SessionTypeDTO.RcvRdt:
                    res = "RDT";
                    break;
                case SessionTypeDTO.RcvDov:
                    res = "DOV";
                    break;
                case SessionTypeDTO.RcvSfl:
                    res = "SFL";
                    break;
                case SessionTypeDTO.RcvMessage:
                    res = "ELINK.MSG";
                    break;
                case SessionTypeDTO.RcvPtkMulti:
                    res = "PTKMULTI";
                    break;
                case SessionTypeDTO.RcvPain002Iso:
                    res = "PAIN.002";
                    break;
                case SessionTypeDTO.RcvCamtMt940001V02Iso:
                    res = "CAMT.053";
                    break;
                case SessionTypeDTO.RcvCamtMt900001V02Iso:
                    res = "CAMT.054";
                    break;
                case SessionTypeDTO.RcvCamt052:
                    res = "CAMT.052";
                    break;
                case SessionTypeDTO.RcvPowerPlatform:
                    res = "566";
                    break;
                case SessionTypeDTO.ComplProfilsAml:
                    res = "320";
                    break;
                case SessionTypeDTO.CreditReport:
                    res = "330";
                    break;
                case SessionTypeDTO.BcDocuments:
                    res = "350";
                    break;
                case SessionTypeDTO.EbicsHacGet:
                    res = "590";
                    break;
                case SessionTypeDTO.EbicsChangedBDEsigs:
                    res = "900";
                    break;
                case SessionTypeDTO.EbicsChangedTransUSer:
                    res = "910";
                    break;
                case SessionTypeDTO.EbicsIniHpb:
                    res = "300";
                    break;
                // All these signature and batch session types share one mapping: two contract
                // types get their protocol extensions, and every other contract type gets an empty
                // string.
                case SessionTypeDTO.SellazaSignatureRequest:
                case SessionTypeDTO.SellazaBatchSignRequest:
                case SessionTypeDTO.SellazaSignatureAquittance:
                case SessionTypeDTO.SellazaBatchAquittance:
                case SessionTypeDTO.Signature:
                case SessionTypeDTO.LrBatch:
                case SessionTypeDTO.LrSerial:
                case SessionTypeDTO.ForeignPackBatch:
                case SessionTypeDTO.ForeignPackLr:
                case SessionTypeDTO.SignatureCheck:
                case SessionTypeDTO.SignatureMail:
                case SessionTypeDTO.SignatureDepositor:
                case SessionTypeDTO.SignatureToPartner:
                case SessionTypeDTO.SignatureCheckAssignOrder:
                case SessionTypeDTO.SignatureCheckCollOrder:
                case SessionTypeDTO.SignatureCheckICollOrder:
                case SessionTypeDTO.SignatureDepositorTUserEbics:
                case SessionTypeDTO.SignatureDocLocUserEbics:
                    switch (contractDetail.Type)
                    {
                        case ContractTypeDTO.InterSystem:
                            res = "AUTO.PTK.IS";
                            break;
                        case ContractTypeDTO.MiroTroBanking:
                            res = "AUTO.PTK.SELLAZA";
                            break;
                        default:
                            res = "";
                            break;
                    }
                    break;
                // Returns the same empty string that unlisted session types get; listing them
                // keeps the choice visible.
                case SessionTypeDTO.SystemData:
                case SessionTypeDTO.SystemTime:
                case SessionTypeDTO.ControlTUserEbics:
                case SessionTypeDTO.UploadCs:
                case SessionTypeDTO.EbicsGeneric:
                    res = "";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Unlike the other methods, this one catches nothing, so an exception from the platform
        /// check reaches the caller.
        /// </summary>
        public async Task<bool> ExistsTask(string fileName)
        {
            return await _fileManager.Exists(fileName);
        }

        /// <summary>
        /// Returns an empty string both when the file is missing and when reading fails, so a
        /// caller cannot tell either case from an empty file by the result alone. Content is
        /// decoded as UTF-8.
        /// </summary>
        public async Task<string> GetFileContent(string fileName)
        {
            await _logger.Debug($"Entered GetFileContent: FileName = {fileName}");
            // An exception is kept here and logged after the try. content keeps whatever value it
            // had when the failure happened, which is empty unless ReadToEnd had already returned.
            ExceptionDispatchInfo capturedException = null;
            string content = String.Empty;
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    await _logger.Error($"Exit GetFileContent: File {fileName} not exists!");
                    return String.Empty;
                }
                // Disposed when the reader's using block ends, so the file is released before the
                // method logs or returns.
                using (Stream stream = await _fileManager.OpenFile(fileName))
                {
                    using (StreamReader sr2 = new StreamReader(stream, Encoding.UTF8))
                    {
                        content = sr2.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null) await _logger.FatalException($"Exception in GetFileContent: Not possible to read from file {fileName}!", capturedException.SourceException);
            return content;
        }

        /// <summary>
        /// Creates an empty file first when none exists, then passes the whole string to the
        /// platform Write. The platform's boolean is returned as is, and any exception is logged
        /// and gives false.
        /// </summary>
        public async Task<bool> Write2File(string fileName, string content)
        {
            await _logger.Debug($"Entered Write2File: FileName = {fileName}");
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    await _logger.Error($"GetFileContent: File {fileName} not exists! Creating...");
                    // The empty block only disposes the handle returned by CreateFile straight
                    // away, so no handle from the creation step stays open during the write.
                    using (var file = await _fileManager.CreateFile(fileName, true))
                    {
                    }
                }
                var isWritten = await _fileManager.Write(fileName, content);
                await _logger.Debug($"Exit Write2File: FileName = {fileName} IsWritten = {isWritten}");
                return isWritten;
            }
            catch (Exception ex)
            {
                // Always non-null here because Capture was just given a non-null exception, so the
                // condition holds every time.
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                if (capturedException != null) await _logger.FatalException($"Exception in Write2File: Not possible to write into {fileName}", capturedException.SourceException);
            }
            return false;
        }
        /// <summary>
        /// Same sequence as the string overload, but the bytes go to WriteBytes unchanged.
        /// </summary>
        public async Task<bool> Write2File(string fileName, byte[] content)
        {
            await _logger.Debug($"Entered Write2File: FileName = {fileName}");
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    await _logger.Error($"GetFileContent: File {fileName} not exists! Creating...");
                    using (var file = await _fileManager.CreateFile(fileName, true))
                    {
                    }
                }
                var isWritten = await _fileManager.WriteBytes(fileName, content);
                await _logger.Debug($"Exit Write2File: FileName = {fileName} IsWritten = {isWritten}");
                return isWritten;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                if (capturedException != null) await _logger.FatalException($"Exception in Write2File: Not possible to write into {fileName}", capturedException.SourceException);
            }
            return false;
        }
        /// <summary>
        /// Encodes the string with Encoding.UTF8.GetBytes, which writes no byte order mark, and
        /// then uses WriteBytes. The stored bytes are therefore fixed here, not chosen by the
        /// platform Write as in the string overload.
        /// </summary>
        public async Task<bool> Write2FileAsBin(string fileName, string content)
        {
            await _logger.Debug($"Entered Write2FileAsBin: FileName = {fileName}");
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    await _logger.Error($"GetFileContent: File {fileName} not exists! Creating...");
                    using (var file = await _fileManager.CreateFile(fileName, true))
                    {
                    }
                }
                byte[] dataToWrite = Encoding.UTF8.GetBytes(content);
                var isWritten = await _fileManager.WriteBytes(fileName, dataToWrite);
                await _logger.Debug($"Exit Write2FileAsBin: FileName = {fileName} IsWritten = {isWritten}");
                return isWritten;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                if (capturedException != null) await _logger.FatalException($"Exception in Write2File: Not possible to write into {fileName}", capturedException.SourceException);
            }
            return false;
        }

        /// <summary>
        /// Branches on the form of content. If it is Base64 holding a valid zip, the archive
        /// entries are listed under fileName's folder and that list is written to fileName. Base64
        /// that is not a valid zip throws, which is logged and gives false. Any other content is
        /// appended as text to fileNamePlainContent instead.
        /// </summary>
        public async Task<bool> WriteOrAppendArchiveContentsToFile(string fileName, string fileNamePlainContent, string content, string contentFileName)
        {
            var isWritten = false;
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Entered FileManager.WriteOrAppendArchiveContentsToFile: FileName = \"{1}\"", logGuid, fileName);
            try
            {
                // Example: for "C:\in\list.txt" this gives "C:\in", the folder passed to the
                // archive enumeration. A bare file name gives an empty folder string.
                string folderPath = Path.GetDirectoryName(fileName);
                // Which branch runs depends only on the platform Base64 check.
                if (_specificPlatform.FileCompression.IsBase64String(content))
                {
                    var contentBytes = Convert.FromBase64String(content);
                    if (_specificPlatform.FileCompression.IsValidZipArchive(contentBytes))
                    {
                        List<string> filesInArchive = _specificPlatform.FileCompression.EnumerateFilesInArchive(contentBytes, folderPath, true);
                        // An archive with no entries, or a null list, skips the write, so
                        // isWritten stays false, yet the method still returns normally without an
                        // exception.
                        if (filesInArchive != null && filesInArchive.Any())
                        {
                            isWritten = _specificPlatform.FileCompression.WriteOrAppendResultFileList(filesInArchive,
                                fileName);
                        }
                        await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.WriteOrAppendArchiveContentsToFile: WriteOrAppendResultFileList IsWritten = {1}",logGuid, isWritten);
                        return isWritten;
                    }
                    else
                        throw new Exception("Archive cannot be unzipped");
                }

                    // Non-Base64 content goes through AppendLineTask, so its line breaks are
                    // normalised and the target file is created if missing.
                    isWritten = await AppendLineTask(fileNamePlainContent, content);
                    await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.WriteOrAppendArchiveContentsToFile: AppendLineTask IsWritten = {1}",logGuid, isWritten);
                
                return isWritten;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                await _valnerelLogger.FatalExceptionTask(_logType,capturedException.SourceException,"LogGuid = \"{0}\" Exception in FileManager.WriteOrAppendArchiveContentsToFile",logGuid);
            }
            return false;
        }

        /// <summary>
        /// Creates the file when missing, rewrites every line break to Environment.NewLine and
        /// appends the result through the platform AppendLineTask. Any exception is logged and
        /// gives false.
        /// </summary>
        public async Task<bool> AppendLineTask(string fileName, string content)
        {
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Entered FileManager.AppendLineTask: FileName = \"{1}\"", logGuid, fileName);
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    using (var file = await _fileManager.CreateFile(fileName, true))
                    {
                    }
                }
                // "\r\n?" is tried before "\n", so a CRLF pair is replaced as one break and not
                // doubled. Example: "a\rb\nc\r\n" becomes "a", "b" and "c", each followed by one
                // Environment.NewLine.
                var value = Regex.Replace(content, @"\r\n?|\n", Environment.NewLine);
                bool isWritten = await _fileManager.AppendLineTask(fileName,false,value);
                await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.AppendLineTask: IsWritten = {1}", logGuid, isWritten);
                return isWritten;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                await _valnerelLogger.FatalExceptionTask(_logType,capturedException.SourceException,"LogGuid = \"{0}\" Exception in FileManager.AppendLineTask",logGuid);
            }
            return false;
        }

        /// <summary>
        /// Same create-then-append sequence as AppendLineTask, but the text goes through
        /// AppendAllTextTask with its line breaks untouched.
        /// </summary>
        public async Task<bool> AppendText(string fileName, string content)
        {
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Entered FileManager.AppendLineTask: FileName = \"{1}\"", logGuid, fileName);
            try
            {
                if (!await _fileManager.Exists(fileName))
                {
                    using (var file = await _fileManager.CreateFile(fileName, true))
                    {
                    }
                }
                bool isWritten = await _fileManager.AppendAllTextTask(fileName,false,content);
                await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.AppendLineTask: IsWritten = {1}", logGuid, isWritten);
                return isWritten;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                await _valnerelLogger.FatalExceptionTask(_logType,capturedException.SourceException,"LogGuid = \"{0}\" Exception in FileManager.AppendLineTask: }",logGuid);
            }
            return false;
        }

        /// <summary>
        /// Returns false when the file does not exist, when the platform delete reports false, or
        /// on an exception, so false alone does not say which. For a missing file no exit entry is
        /// logged.
        /// </summary>
        public async Task<bool> DeleteFileTask(string fileName)
        {
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Entered FileManager.DeleteFileTask: FileName = \"{1}\"", logGuid, fileName);
            try
            {
                var fileExists =await _fileManager.Exists(fileName);
                var isDeleted = false;
                if (fileExists)
                {
                    isDeleted = await _fileManager.DeleteFile(fileName);
                    await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.DeleteFileTask: IsDeleted = \"{1}\"", logGuid, isDeleted);
                }

                return isDeleted;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                await _valnerelLogger.FatalExceptionTask(_logType,capturedException.SourceException,"LogGuid = \"{0}\" Exception in FileManager.DeleteFileTask: }",logGuid);
            }
            return false;
        }

        /// <summary>
        /// Success is judged only by the absence of an exception: whenever MoveFile returns without
        /// throwing, true is logged and returned.
        /// </summary>
        public async Task<bool> MoveFileTask(string sourceFileName, string destFileName)
        {
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Entered FileManager.MoveFileTask: Source = \"{1}\" Destination = \"{2}\"", logGuid, sourceFileName, destFileName);
            try
            {
                await _fileManager.MoveFile(sourceFileName,destFileName,true);
                await _valnerelLogger.DebugTask(_logType,"LogGuid = \"{0}\" Exit FileManager.MoveFileTask: IsMoved = \"{1}\"", logGuid, true);
                    
                return true;
            }
            catch (Exception ex)
            {
                var capturedException = ExceptionDispatchInfo.Capture(ex);
                await _valnerelLogger.FatalExceptionTask(_logType,capturedException.SourceException,"LogGuid = \"{0}\" Exception in FileManager.MoveFileTask",logGuid);
            }
            return false;
        }

        /// <summary>
        /// Receive file if exists.
        /// </summary>
        /// <param name="batchLogItem">Batch log entry.</param>
        /// <param name="extension">File extension.</param>
        /// <returns></returns>
        public async Task<FileInfoExt> DownloadFileFromIntraServiceTask(BatchLogItemDTO batchLogItem,
                                                                        FileExtension extension)
        {
            // A null or empty FileIds list gives null. A single id is downloaded whatever its
            // format. With several ids, the first whose format matches extension is downloaded. A
            // null batchLogItem throws here, and exceptions from the service calls are not caught,
            // so they reach the caller.
            await _valnerelLogger.DebugTask(_logType, $"Entered FileManager.DownloadFileFromIntraServiceTask: BatchLogItemDTO.Type = \"{batchLogItem.Type}\" BatchLogItemDTO.Id = \"{batchLogItem.Id}\"");
            // Download a file.
            if (batchLogItem.FileIds == null || batchLogItem.FileIds.Count == 0)
            {
                await _valnerelLogger.ErrorTask(_logType, "Exit FileManager.DownloadFileTask: Message = \"BatchLogItemDTO.FileIds is NULL or Empty!\"");
                return null;
            }
            // With exactly one file the extension argument is not checked at all.
            if (batchLogItem.FileIds.Count == 1)
            {
                await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.GetFileInfo: FileId = \"{batchLogItem.FileIds[0]}\"");
                var fileInfo = await _valnerelIntra.GetFileInfo(batchLogItem.FileIds[0]);
                return await GetFileInfoExt(batchLogItem.FileIds[0], fileInfo);
            }
            // Find a file with the given extension.
            foreach (var fileId in batchLogItem.FileIds)
            {
                await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.GetFileInfo: FileId = \"{fileId}\"");
                var fileInfo = await _valnerelIntra.GetFileInfo(fileId);
                // Example: a Format of ".pdf" becomes "PDF", which matches an extension value
                // whose name upper-cases to "PDF". Only the matching file is downloaded; the
                // others cost one GetFileInfo call each.
                var format = fileInfo.Format.ToUpper().TrimStart('.');
                await _valnerelLogger.DebugTask(_logType, $"ValnerelIntraService.GetFileInfo returned: Format = \"{format}\" ValnerelFilename = \"{fileInfo.ValnerelFilename}\"");
                if (format != extension.ToString().ToUpper()) continue;
                return await GetFileInfoExt(fileId, fileInfo);
            }
            await _valnerelLogger.DebugTask(_logType, $"Exit FileManager.DownloadFileTask: Message = \"BatchLogItemDTO hasn't got files with selected extension!\"");
            return null;
        }

        /// <summary>
        /// Downloads the whole file in one call, from offset 0 for OriginalFileSize bytes as the
        /// service reports it, and wraps the id, info and bytes together.
        /// </summary>
        private async Task<FileInfoExt> GetFileInfoExt(Guid fileId, FileInfoDTO fileInfo)
        {
            var fileInfoExt = new FileInfoExt { FileId = fileId, ValnerelFileInfo = fileInfo };
            await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.DownloadFile: FileId = \"{fileId}\" OriginalFileSize = \"{fileInfo.OriginalFileSize}\"");
            fileInfoExt.ContentBytes = await _valnerelIntra.DownloadFile(fileId, 0, fileInfo.OriginalFileSize);
            await _valnerelLogger.DebugTask(_logType, $"Exit FileManager.DownloadFileTask: ValnerelFilename = \"{fileInfoExt.ValnerelFileInfo?.ValnerelFilename}\" OriginalPath = \"{fileInfoExt.ValnerelFileInfo?.OriginalPath}\"");
            return fileInfoExt;
        }

        /// <summary>
        /// Registers a new file with the service, writes the content to the path it assigns, then
        /// links the file to the batch log item and saves the item. A failed write or any
        /// exception is logged and gives false.
        /// </summary>
        public async Task<bool> AddFile2BatchLogItem(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail,
                                                     string fileName, string fileContent, string fileType, FilePurposeDTO prp)
        {
            // "recData" is passed as both the original path and the short path. The service record
            // is created before the write, so a failed write or a later exception leaves that
            // record in place without linking it to the batch log item.
            var logGuid = Guid.NewGuid().ToString();
            ExceptionDispatchInfo capturedException = null;
            var isOk = true;
            try
            {
                await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.CreateEmptyFile BatchLogItemDTO.Id = \"{batchLogItem.Id}\" FileName = \"{fileName}\" Format = \"{fileType}\"");
                var fileId = await _valnerelIntra.CreateEmptyFile(contractDetail.Id, batchLogItem.Id, fileName, "recData",
                                                             fileName, "recData", fileType, prp);
                await _valnerelLogger.DebugTask(_logType, $"ValnerelIntraService.CreateEmptyFile returned: FileId = \"{fileId}\"");
                await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.GetFilePath: FileId = \"{fileId}\"");
                var targetFile = await _valnerelIntra.GetFilePath(fileId);
                await _valnerelLogger.DebugTask(_logType, $"ValnerelIntraService.GetFilePath returned: FilePath = \"{targetFile}\"");
                await _valnerelLogger.DebugTask(_logType,"Write file content");
                // A failed write is logged and gives false; the file is then neither added to the
                // batch log nor saved.
                if (!await _fileManager.Write(targetFile, fileContent))
                {
                    await _valnerelLogger.ErrorTask(_logType,
                                               "Error in FileManager.AddFile2BatchLogItem: The content is NOT written!");
                    return false;
                }
                // Add the file to the batch log.
                batchLogItem.FileIds.Add(fileId);
                // FileIds must be non-null. The id is already in the caller's item at this point,
                // so if UpdateFile or SaveBatchLogItem throws, the method returns false while the
                // in-memory item still lists the new id.
                await _valnerelLogger.DebugTask(_logType, $"Call ValnerelIntraService.UpdateFile: FileId = \"{fileId}\"");
                await _valnerelIntra.UpdateFile(fileId);
                await _valnerelLogger.DebugTask(_logType,"Call ValnerelIntraService.SaveBatchLogItem");
                // Persists the item with its extended FileIds list.
                await _valnerelIntra.SaveBatchLogItem(batchLogItem);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
                                                    "Exception in FileManager.AddFile2BatchLogItem: ");
                isOk = false;
            }
            await _valnerelLogger.DebugTask(_logType, "Exit FileManager.AddFile2BatchLogItem: IsOk = {0}", isOk);
            return isOk;
        }

        /// <summary>
        /// Checks both arguments (logging fatal before throwing), takes the file name and extension
        /// from GetFileDef, and delegates record creation. A service failure in the delegate gives
        /// null, not an exception.
        /// </summary>
        public async Task<CommModuleFileInfo> CreateFile4DownloadedContentTask(ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem, FilePurposeDTO prp)
        {
            if (batchLogItem == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(batchLogItem), "BatchLogItemDTO is mandatory parameter!");
            }
            if (contractDetail == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: ContractDetailDTO is mandatory!");
                throw new ArgumentNullException(nameof(contractDetail), "ContractDetailDTO is mandatory parameter!");
            }
            // Get file name and extension
            var fileDef = GetFileDef(batchLogItem.Type, contractDetail);
            if (fileDef == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "Exception in FileManager.CreateFile4DownloadedContenTask:  Message = \"Not possible to get file name and extension!\"");
                throw new Exception("Not possible to get file name and extension!");
            }
            // Both path arguments are "recData", the same fixed value AddFile2BatchLogItem and
            // AttachDocumentTask use.
            return await CreateFile4DownloadedContenTask(fileDef.FileName, fileDef.FileExtension, "recData", "recData",
                                                         contractDetail.Id, batchLogItem.Id,prp);
        }

        /// <summary>
        /// Same as CreateFile4DownloadedContentTask, but the file name carries a three-digit
        /// sequence number so several files of one batch log item get distinct names.
        /// </summary>
        public async Task<CommModuleFileInfo> CreateFile4DownloadedContentTask2(ContractDetailDTO contractDetail,
                                                                                BatchLogItemDTO batchLogItem,
                                                                                int number, FilePurposeDTO prp)
        {
            if (batchLogItem == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(batchLogItem), "BatchLogItemDTO is mandatory parameter!");
            }
            if (contractDetail == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: ContractDetailDTO is mandatory!");
                throw new ArgumentNullException(nameof(contractDetail), "ContractDetailDTO is mandatory parameter!");
            }
            // Get file name and extension
            var fileDef = GetFileDef(batchLogItem.Type, contractDetail);
            fileDef.FileName = AddNumberToFileName(fileDef.FileName, number);
            if (fileDef == null)
            {
                await _valnerelLogger.FatalTask(_logType, "Exception in FileManager.CreateFile4DownloadedContenTask:  Message = \"Not possible to get file name and extension!\"");
                throw new Exception("Not possible to get file name and extension!");
            }
            
            return await CreateFile4DownloadedContenTask(fileDef.FileName, fileDef.FileExtension, "recData", "recData", contractDetail.Id, batchLogItem.Id, prp);
        }

        /// <summary>
        /// Inserts the number before the last extension only. Examples: ("MT940.txt", 7) gives
        /// "MT940_007.txt"; ("Avis.tar.gz", 3) gives "Avis.tar_003.gz". Any folder part of
        /// oldFileName is dropped.
        /// </summary>
        private string AddNumberToFileName(string oldFileName, int number)
        {
            var fileName = Path.GetFileNameWithoutExtension(oldFileName); //"MyFile";
            var extension = Path.GetExtension(oldFileName); //".txt"
            // "000" is a minimum width, not a limit: 1234 gives "_1234" and -5 gives "_-005".
            return fileName + "_" + string.Format("{0:000}", number) + extension;
        }

        /// <summary>
        /// An empty string for either name or extension is rejected like null. Both are logged as
        /// fatal and thrown as ArgumentNullException before any service call. On success, the
        /// returned info holds the new record id and the path the service assigned. No content is
        /// written here.
        /// </summary>
        public async Task<CommModuleFileInfo> CreateFile4DownloadedContenTask(string fileName, string extension, string origPath, string origPathShort, Guid contractId, Guid batchLogItemId,
            FilePurposeDTO prp)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: FileName is mandatory!");
                throw new ArgumentNullException(nameof(fileName), "FileName is mandatory parameter!");
            }
            if (string.IsNullOrEmpty(extension))
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.CreateFile4DownloadedContenTask: Extension is mandatory!");
                throw new ArgumentNullException(nameof(extension), "Extension is mandatory parameter!");
            }
            var fileInfo = new CommModuleFileInfo();
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.CreateEmptyFile batchLogItemId = \"{0}\"", batchLogItemId);
                await _valnerelLogger.DebugTask(_logType, "Logging relevant info, prior call to _valnerelIntra.CreateEmptyFile , origPath=\"{0}\", fileName=\"{1}\", extension=\"{2}\" ", origPath, fileName, extension);
                // fileName is passed as both the original and the short name, and origPath and
                // origPathShort are passed in matching positions.
                fileInfo.FileId = await _valnerelIntra.CreateEmptyFile(contractId, batchLogItemId, fileName, origPath, fileName, origPathShort, extension, prp);
                await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.CreateEmptyFile returned: FileId = \"{0}\"", fileInfo.FileId);
                await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.GetFilePath FileId = \"{0}\" ", fileInfo.FileId);
                fileInfo.FullFilePath = await _valnerelIntra.GetFilePath(fileInfo.FileId);
                await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.GetFilePath returned: FullFilePath = \"{0}\"", fileInfo.FullFilePath);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType,
                                                    capturedException.SourceException,
                                                    "Exception in FileManager.CreateFile4DownloadedContenTask batchLogItemId = \"{0}\"",
                                                    batchLogItemId);
                // Null is the only failure signal, so callers must check for it. A failure after
                // CreateEmptyFile still leaves the created record on the service.
                fileInfo = null;
            }
            return fileInfo;
        }

        /// <summary>
        /// Creates a file record like CreateFile4DownloadedContenTask and then attaches it to
        /// parentId under a fixed tag. Null arguments throw; service exceptions are logged and give
        /// null.
        /// </summary>
        public async Task<CommModuleFileInfo> AttachDocumentTask(string fileName, string fileExtension, Guid parentId,
                                                                 ContractDetailDTO contractDetail,
                                                                 BatchLogItemDTO batchLogItem,
                                                                 FilePurposeDTO prp)
        {
            if (batchLogItem == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.AttachDocumentTask: BatchLogItemDTO is mandatory!");
                throw new ArgumentNullException(nameof(batchLogItem), "BatchLogItemDTO is mandatory parameter!");
            }
            if (contractDetail == null)
            {
                await _valnerelLogger.FatalTask(_logType,
                                           "ArgumentNullException in FileManager.AttachDocumentTask: ContractDetailDTO is mandatory!");
                throw new ArgumentNullException(nameof(contractDetail), "ContractDetailDTO is mandatory parameter!");
            }
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered FileManager.AttachDocumentTask: FileName = \"{1}\" FileExtension =\"{2}\" BatchLogItemDTO.Id = \"{3}\"  ContractDetailDTO.Number = \"{4}\"", logGuid, fileName, fileExtension, batchLogItem.Id, contractDetail.Number);


            var fileInfo = new CommModuleFileInfo();
            ExceptionDispatchInfo capturedException = null;
            try
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" FileName = \"{1}\" FileExtension = \"{2}\"", logGuid, fileName, fileExtension);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"Call ValnerelIntraService.CreateEmptyFile", logGuid);
                fileInfo.FileId = await _valnerelIntra.CreateEmptyFile(contractDetail.Id, batchLogItem.Id, fileName, "recData", fileName, "recData", fileExtension, prp);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" ValnerelIntraService.CreateEmptyFile returned: FileId = \"{1}\"", logGuid, fileInfo.FileId);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"Call ValnerelIntraService.GetFilePath", logGuid);
                fileInfo.FullFilePath = await _valnerelIntra.GetFilePath(fileInfo.FileId);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" ValnerelIntraService.GetFilePath returned: FullFilePath = \"{1}\"", logGuid, fileInfo.FullFilePath);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"Call ValnerelIntraService.AttachFile", logGuid);
                // Runs last, so a failure here returns null even though the record and its path
                // already exist.
                await _valnerelIntra.AttachFile(parentId, fileInfo.FileId, "DXI-EDoc");
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in FileManager.AttachDocumentTask: ", logGuid);
                return null;
            }
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Exit FileManager.AttachDocumentTask", logGuid);
            return fileInfo;
        }

        /// <summary>
        /// ResultCode 0 means the file was found and its record updated. 99 means the local file at
        /// FullFilePath is missing or an exception occurred. A missing file returns before any
        /// service call and without logging. A null fileInfo throws inside the try and so also
        /// yields 99.
        /// </summary>
        public async Task<Result> ConfirmReceivedFile(string logGuid, CommModuleFileInfo fileInfo)
        {
            ExceptionDispatchInfo capturedException = null;
            var res = new Result
                      {
                          ResultCode = 0
                      };
            try
            {
                if (!await _fileManager.Exists(fileInfo.FullFilePath))
                {
                    res.ResultCode = 99;
                    res.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"ConfirmReceivedFile - file does not exist - done\"";
                    return res;
                }
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Call ValnerelIntraService.UpdateFile: FileId = \"{1}\"", logGuid, fileInfo.FileId);
                await _valnerelIntra.UpdateFile(fileInfo.FileId);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetFileInfo: FileId = \"{1}\"", logGuid, fileInfo.FileId);
                var fileInfoValnerel = await _valnerelIntra.GetFileInfo(fileInfo.FileId);
                // The size is read only after UpdateFile. A zero size deletes the service record
                // but leaves ResultCode 0, so the code alone does not tell a deleted empty file
                // from a kept one.
                if (fileInfoValnerel.OriginalFileSize == 0)
                {
                    await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" OriginalFileSize == 0 - Call ValnerelIntraService.DeleteFile: FileId = \"{1}\"", logGuid, fileInfo.FileId);
                    await _valnerelIntra.DeleteFile(fileInfo.FileId);
                }
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                
            }
            if (capturedException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType,
                                                    capturedException.SourceException,
                                                    "LogGuid = \"{0}\" Exception in FileManager.ConfirmReceivedFile: }",
                                                    logGuid);
                // An exception gives result code 99, as a missing file does.
                res.ResultCode = 99;
                res.ResultDescription = $"LogGuid = \"{logGuid}\" Exception in FileManager.ConfirmReceivedFile: ExceptionMessage = \"{capturedException.SourceException.Message}\"";
            }
            return res;
        }

        /// <summary>
        /// Generate name of the file that will receive response from the bank.
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="prefix"></param>
        /// <param name="fileName"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public async Task<string> GenerateResponseFullPathTask(FileInfoExt fileInfo, string prefix, string fileName, string ext)
        {
            // Candidates follow "{prefix}.{fileName}.{index}.{ext}" under the original path of
            // fileInfo's service info, with the index starting at 0 and padded to three digits.
            // Example: prefix "RSP", name "pay", ext "xml" tries RSP.pay.000.xml, then
            // RSP.pay.001.xml, and so on. The first path that does not exist is returned.
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType, "Entered GenerateResponseLogFileNameTask FileName = \"{0}\"", fileName);
            // prefix, fileName and ext become part of a format string, so a brace in any of them
            // makes string.Format below throw FormatException.
            var fullFilePathTemplate = $"{prefix}.{fileName}." + "{0}." + ext;
            var fnIndx = 0;
            do
            {
                var responseFileName = string.Format(fullFilePathTemplate, fnIndx.ToString("D3"));
                // fileInfo.ValnerelFileInfo must be non-null, because its OriginalPath is the
                // folder every candidate is placed in.
                var fullPath = Path.Combine(fileInfo.ValnerelFileInfo.OriginalPath, responseFileName);
                await _valnerelLogger.DebugTask(_logType, "GenerateResponseFullPathTask : full path to response file is : {0}", fullPath);
                // Only existence is checked and nothing is created, so the returned path stays
                // free only until something else creates a file there.
                if (await _specificPlatform.FileManager.Exists(fullPath)) ++fnIndx;
                else
                {                    
                    await _valnerelLogger.DebugTask(_logType, "Exit GenerateResponseLogFileNameTask Result = \"{0}\"", fullPath);
                    return fullPath;
                }
            } while (fnIndx <= 999999);
            var fatalMsg = $"Exception in GenerateResponseLogFileNameTask: Message = \"Not possible to generate a file name!\"";
            // The give-up message is logged at debug level and then thrown to the caller.
            await _valnerelLogger.DebugTask(_logType, fatalMsg);
            throw new Exception(fatalMsg);
        }

        /// <summary>
        /// Same probing as GenerateResponseFullPathTask, but the bare name is checked and returned
        /// without any folder. It is therefore resolved by the platform file manager as a relative
        /// name.
        /// </summary>
        public async Task<string> GenerateResponseFileNameTask(string prefix, string fileName, string ext)
        {
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType, "Entered GenerateResponseLogFileNameTask FileName = \"{0}\"", fileName);
            var fullFilePathTemplate = $"{prefix}.{fileName}." + "{0}." + ext;
            var fnIndx = 0;
            do
            {
                var responseFileName = string.Format(fullFilePathTemplate, fnIndx.ToString("D3"));
                if (await _specificPlatform.FileManager.Exists(responseFileName)) ++fnIndx;
                else
                {
                    await _valnerelLogger.DebugTask(_logType, "Exit GenerateResponseLogFileNameTask Result = \"{0}\"",
                                               responseFileName);
                    return responseFileName;
                }
            } while (fnIndx <= 999999);
            var fatalMsg =
                $"Exception in GenerateResponseLogFileNameTask: Message = \"Not possible to generate a file name!\"";
            await _valnerelLogger.DebugTask(_logType, fatalMsg);
            throw new Exception(fatalMsg);
        }

        /// <summary>
        /// Creates (on the local storage) or refresh (if file exists) header, trailer files for download flow;
        /// generates full name for the successfully downloaded file and then saves it on the local storage.
        /// </summary>
        /// <param name="sourceStream">Downloaded file/zip archive as a stream.</param>
        /// <param name="fileName">Name of the file that should be created ob the local file system.</param>
        /// <param name="deleteIfExists">Delete an existing file.</param>
        /// <returns>Success.</returns>
        public async Task<bool> CopyStreamToLocalStorage(Stream sourceStream, string fileName, bool deleteIfExists = false)
        {
            // With deleteIfExists set, the old file is deleted first. A false result from that
            // delete, including for a missing file, does not stop the copy. The platform copy's
            // result is returned; an exception is logged and gives false.
            var logGuid = Guid.NewGuid().ToString();
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered FileManager.CopyStreamToLocalStorage: FileName = \"{1}\", DeleteIfExists = \"{2}\"", logGuid, fileName, deleteIfExists);
            if (deleteIfExists)
            {
                var deleted = await DeleteFileTask(fileName);
                // The third placeholder here carries the delete result, not the flag that
                // requested it.
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered FileManager.CopyStreamToLocalStorage: Fie = \"{1}\", DeleteIfExists = \"{2}\"",
                    logGuid, fileName, deleted);
            }
            ExceptionDispatchInfo capturedException = null;
            try
            {
                var saved=await _fileManager.CopyStreamToLocalStorage(sourceStream, fileName);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit FileManager.CopyStreamToLocalStorage: Saved = \"{1}\"", logGuid, saved);
                return saved;
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in FileManager.CopyStreamToLocalStorage: ", logGuid);
            }
            return false;
        }

        /// <summary>
        /// Returns file path for the given ini tag.
        /// </summary>
        /// <param name="contractDetail">Contract detail.</param>
        /// <param name="iniTag">Ini tag.</param>
        /// <returns></returns>
        public async Task<string> GetIniFilePath(string logGuid, ContractDetailDTO contractDetail, string iniTag)
        {
            // Reuses the first file attached to the contract under iniTag. Otherwise it creates an
            // empty INI record and attaches it to the contract under that tag, so later calls find
            // and reuse it. Either way, the returned path comes from the service, and no content
            // is written. Exceptions are not caught.
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Call ValnerelIntraService.GetAttachedFilesByTag: ContractDetailDTO.Id = \"{1}\" Tag = \"{2}\"", logGuid, contractDetail.Id, iniTag);
            var iniGroup = await _valnerelIntra.GetAttachedFilesByTag(contractDetail.Id, iniTag);
            Guid iniFileId;
            if (iniGroup != null && iniGroup.List.Count > 0)
            {
                // When several files carry the tag, only the first in the returned list is used.
                iniFileId = iniGroup.List[0].Id;
            }
            else
            {
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Call ValnerelIntraService.CreateEmptyFile: ContractDetailDTO.Id = \"{1}\" OrigName = \"{2}\"", logGuid, contractDetail.Id, iniTag);
                // A fresh random Guid stands in the batch log item position, so this record is not
                // tied to any existing item. Both path arguments use a fixed internal folder, and
                // the purpose is Transport.
                iniFileId = await _valnerelIntra.CreateEmptyFile(contractDetail.Id, Guid.NewGuid(), iniTag, @"c:\VALNEREL NG\Internal", iniTag, @"c:\VALNEREL NG\Internal", "INI", FilePurposeDTO.Transport);
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Call ValnerelIntraService.AttachFile: ContractDetailDTO.Id = \"{1}\" FileId = \"{2}\" Tag = \"{3}\"", logGuid, contractDetail.Id, iniFileId, iniTag);
                await _valnerelIntra.AttachFile(contractDetail.Id, iniFileId, iniTag);
            }
            return await _valnerelIntra.GetFilePath(iniFileId);
        }

        /// <summary>
        /// Passes the key, null by default, straight to the platform, and lets any exception reach
        /// the caller.
        /// </summary>
        public async Task EmptyTempFolder(string varFileKey = null)
        {
            await _fileManager.EmptyTempFolder(varFileKey);
        }
    }
}
