/*
 * Runs an MBS session with a bank server and records its results. LoginTask initializes the shared
 * _mbsipManager, opens a TCP/SSL connection and then the aggregate MBS session. Later calls pass
 * no connection handle, so the manager itself must carry the session: log in first, then call the
 * upload or download methods, then call Logout. UploadDownlaodPain0001OrPain008 fetches a payment
 * file from the intra service, builds and signs a synopsis for it, sends both files, and reads the
 * bank's replies. The GetMt940 and GetCamt methods download statements into temporary files that
 * the file manager creates. Every public operation reports an ExeResult: IspContinue with code 0
 * on success, or IspFatalError with code -99.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip
{
    /// <summary>
    /// Exceptions stay inside each method: they are logged to both the batch log and the
    /// application log, and then turned into a failed ExeResult or a null return.
    /// </summary>
    public class MbsipTasks : BaseService
    {
        /// <summary>
        /// Shared by every method and carries the open connection between LoginTask, the transfer
        /// methods and Logout.
        /// </summary>
        private IMbsipManager _mbsipManager;
        /// <summary>
        /// Creates the temporary file records that downloads are written to, and attaches received
        /// files to batch log items.
        /// </summary>
        private FileManager _fileManager;
        private MbsipContractDTO _MbsipContract;
        private ContractDetailDTO _contractDetailDto;
        private BatchLogDTO _batchLog;
        private IHelperManager _helperManager;
        private ILogger _injectLogger;
        private string _languageCode;

        public MbsipTasks(
          IValnerelLogManager valnerelLogger,
          LogType logType,
          IValnerelIntraService valnerelIntraService,
          MbsipContractDTO contract,
          BatchLogDTO batchLog,
          IHelperManager specificPlatform,
          string languageCode,
          ContractDetailDTO contractDetailDto
          )
          : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            // The contract and batch log are kept as given. The rest of the class reads its
            // context from the contractDetailDto and the item arguments instead.
            _MbsipContract = contract;
            _batchLog = batchLog;
            this._helperManager = specificPlatform;
            // The MBS manager comes from the platform object passed in, so every MbsipTasks built
            // on the same platform uses that platform's manager.
            _mbsipManager = specificPlatform.MbsipManager;
            // Uses the ValnerelIntra, ValnerelLogger and LogType properties, which the base
            // constructor has already set by the time this body runs.
            _fileManager = new FileManager(_helperManager, ValnerelIntra, ValnerelLogger, LogType);
            _contractDetailDto = contractDetailDto;
            _languageCode = languageCode;
            // The cast requires the logger to be an ValnerelLogManager. Any other ILogger
            // implementation passed in would make the constructor throw an InvalidCastException.
            _injectLogger = new MbsipLogWrapper((ValnerelLogManager)valnerelLogger);
        }

        /// <summary>
        /// Connects in two steps, and the second step runs only if the first succeeds.
        /// ConnectTcpSsl opens the transport, and only if it returns true is AggregateConnectMbsip
        /// tried. The result is IspContinue only when both steps report true. A false from either
        /// step, or any exception, gives IspFatalError.
        /// </summary>
        public async Task<ExeResult> LoginTask(LoginRequest request)
        {
            // Produces the text "MbsipTasks.LoginTask", which is written to both logs as an entry
            // marker.
            var methodName = nameof(MbsipTasks) + "." + nameof(LoginTask);
            await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, methodName);
            await ValnerelLogger.InfoTask(LogType.Application, methodName);

            var status = new ExeResult();
            bool successSoFar = true;

            try
            {
                // Initialize must run before any connect call. Advanced logging and forced
                // certificate acceptance are both off, and the manager's log output is sent
                // through the wrapper built in the constructor.
                await _mbsipManager.Initialize(TurnOnAdvancedLogging: false, ForceCertificateIsValid: false, logger: _injectLogger);

                string server = "elvie32.elba.at";
                int port = 5048;
                string serverId = "ELVIE32";
                string userId = "EXAMPLEUSER00002";
                string pass = "<PASSWORD>";
                // If the transport connect returns false, the aggregate connect below is skipped
                // and successSoFar stays false.
                successSoFar = await _mbsipManager.ConnectTcpSsl(server, port)
                                        .ConfigureAwait(false);
                if (successSoFar)
                {
                    var aggregateConnectSucc = await _mbsipManager.AggregateConnectMbsip(serverId, userId, pass)
                                                        .ConfigureAwait(false);
                    // The &= keeps a transport failure from being hidden by a later success. Here
                    // it only ever combines true with the aggregate result.
                    successSoFar &= aggregateConnectSucc;
                }

                if (successSoFar)
                {
                    status.Status = ExeStatus.IspContinue;
                }
                else
                {
                    status.Status = ExeStatus.IspFatalError;
                }
            }
            catch (Exception ex)
            {
                // Any failure during initialize or connect, including one thrown by the manager,
                // ends up here. The caller sees only IspFatalError, with no result code set.
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
            }
            return status;
        }

        /// <summary>
        /// Returns true on every call, so the caller always goes through LoginTask. The method
        /// contains no await, so it completes synchronously.
        /// </summary>
        public async Task<bool> IsLoginRequiredTask()
        {
            return true;
        }

        public String GetLanguageCode()
        {
            return _languageCode;
        }

        /// <summary>
        /// Ignores all of its arguments and returns a new, empty credential response. The
        /// credentials used for login are set inside LoginTask instead.
        /// </summary>
        public async Task<Contracts.UI.UserCredentialResponse> GetUserIdAndPasswordTask(string userId, int loginAttempt, string lastLoginErrMsg, ContractDetailDTO contractDetail, BatchLogDTO batchLog)

        {
            return new Contracts.UI.UserCredentialResponse();
        }

        /// <summary>
        /// Closes the MBS session first and the TCP/SSL transport second, which is the reverse of
        /// the order used in LoginTask. A failure in either call is logged and does not stop the
        /// method from returning. If the first call throws, the transport disconnect is skipped.
        /// The result is a new, default ExeResult whether or not the calls succeeded.
        /// </summary>
        public async Task<ExeResult> Logout()
        {
            try
            {
                await _mbsipManager.AggregateDisConnectMbsip();
                await _mbsipManager.DisConnectTcpSsl();
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return new ExeResult();
        }

        /// <summary>
        /// Performs one round trip for a single payment file. The item type picks which file is
        /// downloaded from the intra service. A signed synopsis is generated for that file's id,
        /// the payment file and the synopsis are sent together, and the files received for the
        /// returned session id are stored on the item. The method then decides the outcome from
        /// those files. A status-response file means failure, a synopsis file means success, and
        /// neither means failure.
        /// </summary>
        public async Task<ExeResult> UploadDownlaodPain0001OrPain008(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            var status = new ExeResult();
            try
            {
                byte[] Pain00xBytes;

                FileInfoExt pain00xFileDataContract = null;
                // Only the Pain001 and Pain008 item types are handled. They differ only in the
                // file extension asked of the file manager, and any other type returns the -99
                // failure below without contacting the bank.
                if (SessionTypeDTO.Pain001 == item.Type)
                {
                    pain00xFileDataContract = await _fileManager.DownloadFileFromIntraServiceTask(item, FileExtension.P001).ConfigureAwait(false);
                }
                else if (SessionTypeDTO.Pain008 == item.Type)
                {
                    pain00xFileDataContract = await _fileManager.DownloadFileFromIntraServiceTask(item, FileExtension.P008).ConfigureAwait(false);
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "UploadDownlaodPain0001OrPain008 failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "UploadDownlaodPain0001OrPain008 failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    status.Result.ResultDescription = "UploadDownlaodPain0001OrPain008  failed.";
                    return status;
                }
                Pain00xBytes = pain00xFileDataContract.ContentBytes;
                string PainFileName = null;
                byte[] synopsisBytes = null;
                // The synopsis is built from the file id on the intra service, not from the
                // downloaded bytes. If building or signing fails, this returns null, and the null
                // is still added to the upload list.
                synopsisBytes = await CreateSignedSynopsisForPain00XUsingValnerelIntra(pain00xFileDataContract.FileId).ConfigureAwait(false);
                List<byte[]> filesToUpload = new List<byte[]>();
                // The payment file is added first and the synopsis second, so the list order is
                // the order in which they are handed to AggregateSendMultipleFiles.
                filesToUpload.Add(Pain00xBytes);
                filesToUpload.Add(synopsisBytes);
                var res3 = await _mbsipManager.AggregateSendMultipleFiles(filesToUpload).ConfigureAwait(false);
                if (res3.Success)
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "File upload success.");
                    await ValnerelLogger.InfoTask(LogType.Application, "File upload success.");
                    var sessionID = res3.sessionId;
                    // Asks for the files that belong to the session id returned by the send. The
                    // false, 1 and 100 arguments are passed unchanged to the manager.
                    var res4 = await _mbsipManager.AggregateReceiveMultipleFiles(false, sessionID, 1, 100).ConfigureAwait(false);
                    // A receive that reports failure is still accepted when LastErrorCode contains
                    // "84". If Success is false and LastErrorCode is null, Contains throws, and
                    // the outer catch reports the exception result instead.
                    if (
                        res4.Success
                        ||
                        (!res4.Success && res4.LastErrorCode.Contains("84"))
                        )
                    {
                        await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "File download success, NumberOfFilesDownloaded: " + res4.NumberOfFilesDownloaded.ToString() + ", LastErrorCode: " + res4.LastErrorCode);
                        await ValnerelLogger.InfoTask(LogType.Application, "File download success, NumberOfFilesDownloaded: " + res4.NumberOfFilesDownloaded.ToString() + ", LastErrorCode: " + res4.LastErrorCode);
                        var listOfFileBytes = res4.ListOfRecivedFileBytes;
                        var listOfFileNames = res4.ListOfRecivedFileNames;
                        List<string> listOfFileContentAsString = new List<string>();

                        // Stops at the shorter of the two lists. With 3 byte arrays and 2 names,
                        // only the first 2 files are stored and checked.
                        for (int i = 0; i < listOfFileBytes.Count && i < listOfFileNames.Count; i++)
                        {
                            string fileName = listOfFileNames[i];
                            byte[] fileBytes = listOfFileBytes[i];
                            // Each received file is decoded as UTF-8 text. The XML checks below
                            // look only at these strings.
                            string fileContentAsString = Encoding.UTF8.GetString(fileBytes, 0, fileBytes.Length);
                            listOfFileContentAsString.Add(fileContentAsString);

                            // Every received file is attached to the batch log item as a Temporary
                            // file with the given label. This happens before the outcome is
                            // decided, so the files are kept even when the result is a failure.
                            await _fileManager.AddFile2BatchLogItem(item, contractDto, fileName, fileContentAsString, "AUTO.PTK.MBS", FilePurposeDTO.Temporary).ConfigureAwait(false);
                        }

                        // Status responses are checked before the synopsis. If any received file
                        // contains an MBS_Status_Responses element, the result is a failure, even
                        // when another file holds a synopsis. Only the first matching file is
                        // read.
                        var firstFileWithMbsStatusResponses = listOfFileContentAsString.Where(xmlString => Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil.CheckIfElementWithGivenNameExists(xmlString, "MBS_Status_Responses")).FirstOrDefault();
                        if (firstFileWithMbsStatusResponses != null)
                        {
                            var firstFileContent = firstFileWithMbsStatusResponses;
                            string statusResponseNumber = null;
                            string statusResponseText = null;
                            // The bank's status number and text become the result description, in
                            // the form "number: text".
                            MbsipUtil2Portable.ExtractStatusNumberAndTextFrom_MBS_Status_Responses(firstFileContent, out statusResponseNumber, out statusResponseText);
                            status.Status = ExeStatus.IspFatalError;
                            status.Result.ResultCode = -99;
                            status.Result.ResultDescription = statusResponseNumber + ": " + statusResponseText;
                            return status;
                        }
                        // A file with an MBS_Electronic_Synopsis element counts as acceptance. Its
                        // status number and text are reported with ResultCode 0 and IspContinue.
                        var firstFileWithSynopsis = listOfFileContentAsString.Where(xmlString => Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil.CheckIfElementWithGivenNameExists(xmlString, "MBS_Electronic_Synopsis")).FirstOrDefault();
                        if (firstFileWithSynopsis != null)
                        {
                            var firstFileContent = firstFileWithSynopsis;
                            string statusResponseNumber = null;
                            string statusResponseText = null;
                            MbsipUtil2Portable.ExtractStatusNumberAndTextFrom_MBS_Electronic_Synopsis(firstFileContent, out statusResponseNumber, out statusResponseText);
                            status.Status = ExeStatus.IspContinue;
                            status.Result.ResultCode = 0;
                            status.Result.ResultDescription = statusResponseNumber + ": " + statusResponseText;
                        }
                        else
                        {
                            // Reached when download was accepted but no received file contained
                            // either element, including the case where no files arrived.
                            status.Status = ExeStatus.IspFatalError;
                            status.Result.ResultCode = -99;
                            status.Result.ResultDescription = PainFileName + " failed.";
                        }
                    }
                    else
                    {
                        await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "File download failed.");
                        await ValnerelLogger.InfoTask(LogType.Application, "File download failed.");
                        status.Status = ExeStatus.IspFatalError;
                        status.Result.ResultCode = -99;
                        status.Result.ResultDescription = PainFileName + "  failed.";
                    }

                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "File upload failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "File upload failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    status.Result.ResultDescription = PainFileName + "  failed.";
                }

            }
            catch (Exception ex)
            {
                // Any exception in the steps above replaces whatever result was set so far with a
                // fixed exception description and -99.
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
                status.Result.ResultDescription = "UploadDownlaodPain0001OrPain008 failed with exception.";
                status.Result.ResultCode = -99;
            }
            return status;
        }

        /// <summary>
        /// Builds the fixed pain.001 synopsis template and signs it through the manager. The
        /// Pain001Bytes argument is not read. Returns the signed XML as UTF-8 bytes, or null if
        /// signing reports failure or an exception occurs.
        /// </summary>
        private async Task<byte[]> CreateSynopsisForPain001(byte[] Pain001Bytes)
        {
            byte[] synopsisBytes = null;
            try
            {
                //  *) create synopsis file
                var UnsignedSynopsis = CreateXmlUnsignedPain001Synopsis();
                //   *) sign synopsis file
                string pin = "<PIN>";
                string certificateNo = "12345";
                string providerId = "00000";
                string createXmlDsigUserId = "EXAMPLEUSER00001";
                // CreateMbsXmlDSig takes the synopsis as a string and returns the signed document
                // as a string, which is why the result is encoded back to bytes.
                var signedSynopsisRes = await _mbsipManager.CreateMbsXmlDSig(pin, certificateNo, providerId, createXmlDsigUserId, UnsignedSynopsis).ConfigureAwait(false);
                if (signedSynopsisRes.Success)
                {
                    UTF8Encoding utf8Encoding = new UTF8Encoding();
                    synopsisBytes = utf8Encoding.GetBytes(signedSynopsisRes.SignedXmlFile);
                    return synopsisBytes;
                }
                else
                {
                    // On a signing failure the whole unsigned synopsis text is written to both
                    // logs.
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "Signing failed. UnsignedSynopsis file: " + UnsignedSynopsis);
                    await ValnerelLogger.InfoTask(LogType.Application, "Signing failed. UnsignedSynopsis file: " + UnsignedSynopsis);
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return synopsisBytes;
        }

        /// <summary>
        /// Matches CreateSynopsisForPain001, except that it signs the pain.008 template. The
        /// Pain008Bytes argument is not read. Returns null on failure.
        /// </summary>
        private async Task<byte[]> CreateSynopsisForPain008(byte[] Pain008Bytes)
        {
            byte[] synopsisBytes = null;
            try
            {
                //  *) create synopsis file
                var UnsignedSynopsis = CreateXmlUnsignedPain008Synopsis();
                //   *) sign synopsis file
                string pin = "<PIN>";
                string certificateNo = "12345";
                string providerId = "00000";
                string createXmlDsigUserId = "EXAMPLEUSER00001";
                var signedSynopsisRes = await _mbsipManager.CreateMbsXmlDSig(pin, certificateNo, providerId, createXmlDsigUserId, UnsignedSynopsis).ConfigureAwait(false);
                if (signedSynopsisRes.Success)
                {
                    UTF8Encoding utf8Encoding = new UTF8Encoding();
                    synopsisBytes = utf8Encoding.GetBytes(signedSynopsisRes.SignedXmlFile);
                    return synopsisBytes;
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "Signing failed. UnsignedSynopsis file: " + UnsignedSynopsis);
                    await ValnerelLogger.InfoTask(LogType.Application, "Signing failed. UnsignedSynopsis file: " + UnsignedSynopsis);
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return synopsisBytes;
        }

        /// <summary>
        /// Chains two steps: building the unsigned synopsis on the intra service, then signing it.
        /// If the first step returns null, SignMbsSynopsisFile hits a NullReferenceException on the
        /// length, catches it itself and returns null. The caller therefore gets null for a failure
        /// in either step.
        /// </summary>
        private async Task<byte[]> CreateSignedSynopsisForPain00XUsingValnerelIntra(Guid fileId)
        {
            byte[] synopsisBytes = null;
            try
            {
                var synopsisFileContent = await CreateUnsignedSynopsisForPain001orPain008UsingValnerelIntra(fileId).ConfigureAwait(false);
                synopsisBytes = await SignMbsSynopsisFile(synopsisFileContent).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return synopsisBytes;
        }

        /// <summary>
        /// Builds the synopsis for one file through the intra service, which writes a temporary
        /// synopsis file. Its full content is downloaded, a copy named "Synopsis.XML" is uploaded
        /// under the contract, and the temporary file is deleted. The returned bytes are the
        /// downloaded content, still unsigned.
        /// </summary>
        private async Task<byte[]> CreateUnsignedSynopsisForPain001orPain008UsingValnerelIntra(Guid fileId)
        {
            byte[] synopsisFileContent = null;
            try
            {
                // The signature info and the synopsis parameters are fixed values. They are the
                // same for every file and every contract.
                var signatureInfo = new MbsSynopsisSignatureInfoDTO()
                {
                    Id = "0je89mghyD",
                    DisposerName = "Test User Sample",
                    DisposerNumber = "EXAMPLEUSER00001"
                };
                var synopsisParameters = new MbsSynopsisParameterDTO()
                {
                    BankComputerName = "ELVIE32",
                    SystemName = "ELBA",
                    CompanyName = "SAMPLE-CLUB Region",
                    Person = "SYSADMIN",
                    SignatureInfos = new List<MbsSynopsisSignatureInfoDTO>() { signatureInfo }
                };

                var listOfFileIds = new List<Guid>() { fileId };
                // Passes _contractDetailDto.Id from the constructor, not the contractDto argument
                // of the caller, so the synopsis is written under the contract given at
                // construction.
                var fileInfoSynopsis = await ValnerelIntra.WriteUnsignedMbsSynopsis(_contractDetailDto.Id, listOfFileIds, synopsisParameters).ConfigureAwait(false);
                // Reads from offset 0 for OriginalFileSize bytes, which is the whole file in one
                // request.
                synopsisFileContent = await ValnerelIntra.DownloadFile(fileInfoSynopsis.Id, 0, fileInfoSynopsis.OriginalFileSize).ConfigureAwait(false);

                // Guid.Empty and the null arguments are passed unchanged to StartUploadFile. The
                // uploaded copy keeps the synopsis under the contract after the temporary file
                // below is deleted.
                await ValnerelIntra.StartUploadFile(_contractDetailDto.Id, Guid.Empty, "Synopsis.XML",
                 null, null, null, "XML",
                 false,
                    synopsisFileContent, synopsisFileContent.Length).ConfigureAwait(false);

                //throw away the util file
                await ValnerelIntra.DeleteFile(fileInfoSynopsis.Id).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // If anything before the delete throws, the delete is skipped and the temporary
                // synopsis file stays on the intra service. If the failure happens after the
                // download, the downloaded bytes are still returned.
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return synopsisFileContent;
        }

        /// <summary>
        /// Decodes the unsigned synopsis from UTF-8, signs it with the fixed signing parameters,
        /// and encodes the signed XML back to UTF-8. Returns null if signing reports failure or the
        /// input is null.
        /// </summary>
        private async Task<byte[]> SignMbsSynopsisFile(byte[] unsignedSynopsis)
        {
            byte[] synopsisBytes = null;
            try
            {

                string pin = "<PIN>";
                string certificateNo = "12345";
                string providerId = "00000";
                string createXmlDsigUserId = "EXAMPLEUSER00001";
                var synopsisString = new UTF8Encoding().GetString(unsignedSynopsis, 0, unsignedSynopsis.Length);
                var signedSynopsisRes = await _mbsipManager.CreateMbsXmlDSig(pin, certificateNo, providerId, createXmlDsigUserId, synopsisString).ConfigureAwait(false);
                if (signedSynopsisRes.Success)
                {
                    UTF8Encoding utf8Encoding = new UTF8Encoding();
                    synopsisBytes = utf8Encoding.GetBytes(signedSynopsisRes.SignedXmlFile);
                    return synopsisBytes;
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "Signing failed. UnsignedSynopsis file: " + synopsisString);
                    await ValnerelLogger.InfoTask(LogType.Application, "Signing failed. UnsignedSynopsis file: " + synopsisString);
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return synopsisBytes;
        }

        /// <summary>
        /// Downloads an MT940 statement straight into a new temporary file record. On success the
        /// file is kept and holds the statement. On a reported failure the record is deleted. The
        /// bank's status text, when present, becomes the description in both cases, and the generic
        /// texts are used only when none came back.
        /// </summary>
        public async Task<ExeResult> GetMt940(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            var status = new ExeResult();
            try
            {
                //write single xml file
                var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(
                    contractDto, item,
                 FilePurposeDTO.Temporary)
                .ConfigureAwait(false);

                var file4DownloadedContentPath = file4DownloadedContent.FullFilePath;

                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "MbsipTasks.GetMt940 , Mt940 file path:" + file4DownloadedContentPath);
                // The manager writes the download to the local path of the file record, so that
                // record must exist before this call.
                var getSingleItemDownloadRes = await _mbsipManager.GetSingleItemDownload(file4DownloadedContentPath, "MT940");
                if (null != getSingleItemDownloadRes.StatusText)
                {
                    // For example, status number 5 with text "OK" gives the description "5: OK". A
                    // null StatusText leaves the description null, so the fallback text below
                    // applies.
                    status.Result.ResultDescription = getSingleItemDownloadRes.StatusNumber + ": " + getSingleItemDownloadRes.StatusText;
                }
                if (getSingleItemDownloadRes.Success)
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetMt940 success.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetMt940 success.");
                    status.Status = ExeStatus.IspContinue;
                    status.Result.ResultCode = 0;
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetMt940 success.";
                    }
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetMt940 failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetMt940 failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    // Only the failure path removes the file record. The exception path below does
                    // not, so a record created before an exception remains.
                    await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId).ConfigureAwait(false);
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetMt940 failed.";
                    }
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
                status.Result.ResultDescription = "GetMt940 failed with exception.";
                status.Result.ResultCode = -99;
            }
            return status;
        }

        /// <summary>
        /// Downloads MT940 statements that may arrive as several files. Ten temporary file records
        /// are created first, indexed 0 to 9. All ten paths go to the manager in one call, and
        /// every record past the number of files returned is deleted. The success and failure
        /// results follow the same rules as GetMt940, but no record is deleted because of failure.
        /// </summary>
        public async Task<ExeResult> GetMt940_ver2(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            var status = new ExeResult();
            try
            {
                // Caps the download at ten files: the manager can write only to paths it was
                // given, and only ten are prepared.
                int maxNumberOfFilesExpected = 10;
                List<CommModuleFileInfo> file4DownloadedContent_list = new List<CommModuleFileInfo>();
                List<string> file4DownloadedContentPath_list = new List<string>();

                for (int fileIndex = 0; fileIndex < maxNumberOfFilesExpected; fileIndex++)
                {
                    //write single xml file
                    var file4DownloadedContent
                        = await _fileManager.CreateFile4DownloadedContentTask2(
                            contractDto, item,fileIndex,
                     FilePurposeDTO.Temporary)
                    .ConfigureAwait(false);

                    var file4DownloadedContentPath = file4DownloadedContent.FullFilePath;

                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "MbsipTasks.GetMt940 , Mt940 file path:" + file4DownloadedContentPath);
                    file4DownloadedContent_list.Add(file4DownloadedContent);
                    file4DownloadedContentPath_list.Add(file4DownloadedContentPath);
                }

                var res1 = await _mbsipManager.GetSingleItemDownload2(file4DownloadedContentPath_list, "MT940");
                int numberOfGetSingleItemDownloadResults = res1.FileBytes.Count;
                // Deletes the records left unused. If 3 files come back, indices 3 to 9 are
                // deleted, which is seven records. If 10 or more come back, nothing is deleted. If
                // FileBytes is null, the Count access throws and the exception result is returned
                // with all ten records still in place.
                for (int fileIndex = numberOfGetSingleItemDownloadResults; fileIndex < maxNumberOfFilesExpected; fileIndex++)
                {
                    await ValnerelIntra.DeleteFile(file4DownloadedContent_list[fileIndex].FileId).ConfigureAwait(false);
                }

                // The status text is applied after the cleanup, so the description reflects the
                // bank's answer even when unused records were removed.
                if (null != res1.StatusText)
                {
                    status.Result.ResultDescription = res1.StatusNumber + ": " + res1.StatusText;
                }
                if (res1.Success)
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetMt940 success.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetMt940 success.");
                    status.Status = ExeStatus.IspContinue;
                    status.Result.ResultCode = 0;
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetMt940 success.";
                    }
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetMt940 failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetMt940 failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetMt940 failed.";
                    }
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
                status.Result.ResultDescription = "GetMt940 failed with exception.";
                status.Result.ResultCode = -99;
            }
            return status;
        }

        /// <summary>
        /// Same flow as GetMt940, but asks for the "CAMT052" format. The temporary record is kept
        /// on success and deleted on a reported failure.
        /// </summary>
        public async Task<ExeResult> GetCamt052(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            var status = new ExeResult();
            try
            {
                //write single xml file
                var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(
                    contractDto, item,
                 FilePurposeDTO.Temporary)
                .ConfigureAwait(false);
                var file4DownloadedContentPath = file4DownloadedContent.FullFilePath;

                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "MbsipTasks.GetCamt052 , GetCamt052 file path:" + file4DownloadedContentPath);
                // The format string is the only input that differs from the MT940 and CAMT053
                // downloads.
                var getSingleItemDownloadRes = await _mbsipManager.GetSingleItemDownload(file4DownloadedContentPath, "CAMT052");
                if (null != getSingleItemDownloadRes.StatusText)
                {
                    status.Result.ResultDescription = getSingleItemDownloadRes.StatusNumber + ": " + getSingleItemDownloadRes.StatusText;
                }
                if (getSingleItemDownloadRes.Success)
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetCamt052 success.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetCamt052 success.");
                    status.Status = ExeStatus.IspContinue;
                    status.Result.ResultCode = 0;
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetCamt052 success.";
                    }
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetCamt052 failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetCamt052 failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    // Deletes the record before the fallback description is set. If the delete
                    // throws, the exception result replaces the failure result.
                    await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId).ConfigureAwait(false);
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetCamt052 failed.";
                    }
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
                status.Result.ResultDescription = "GetCamt052 failed with exception.";
                status.Result.ResultCode = -99;
            }
            return status;
        }

        /// <summary>
        /// Same flow as GetCamt052, but asks for the "CAMT053" format. The status text, when
        /// present, is again reported as "number: text".
        /// </summary>
        public async Task<ExeResult> GetCamt053(ContractDetailDTO contractDto, BatchLogItemDTO item)
        {
            var status = new ExeResult();
            try
            {
                //write single xml file
                var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(
                    contractDto, item,
                 FilePurposeDTO.Temporary)
                .ConfigureAwait(false);
                var file4DownloadedContentPath = file4DownloadedContent.FullFilePath;

                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "MbsipTasks.GetCamt053 , Camt053 file path:" + file4DownloadedContentPath);
                // The result is handled exactly as in the CAMT052 download: the temporary record
                // is kept on success and deleted on a reported failure.
                var getSingleItemDownloadRes = await _mbsipManager.GetSingleItemDownload(file4DownloadedContentPath, "CAMT053");
                if (null != getSingleItemDownloadRes.StatusText)
                {
                    status.Result.ResultDescription = getSingleItemDownloadRes.StatusNumber + ": " + getSingleItemDownloadRes.StatusText;
                }
                if (getSingleItemDownloadRes.Success)
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetCamt053 success.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetCamt053 success.");
                    status.Status = ExeStatus.IspContinue;
                    status.Result.ResultCode = 0;
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetCamt053 success.";
                    }
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, "GetCamt053 failed.");
                    await ValnerelLogger.InfoTask(LogType.Application, "GetCamt053 failed.");
                    status.Status = ExeStatus.IspFatalError;
                    status.Result.ResultCode = -99;
                    await ValnerelIntra.DeleteFile(file4DownloadedContent.FileId).ConfigureAwait(false);
                    if (null == status.Result.ResultDescription)
                    {
                        status.Result.ResultDescription = "GetCamt053 failed.";
                    }
                }
            }
            catch (Exception ex)
            {
                await ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                await ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
                status.Status = ExeStatus.IspFatalError;
                status.Result.ResultDescription = "GetCamt053 failed with exception.";
                status.Result.ResultCode = -99;
            }
            return status;
        }

        /// <summary>
        /// Returns sendName with the character at index 8 replaced by 'R', so the name must have at
        /// least nine characters. A shorter or null name makes the StringBuilder throw, and the
        /// method logs the error and returns null.
        /// </summary>
        private string ConvertSendToRecieveFileName(string sendName)
        {
            string result = null;
            try
            {
                StringBuilder sb = new StringBuilder(sendName);
                sb[8] = 'R';
                result = sb.ToString();
            }
            catch (Exception ex)
            {
                // The logging tasks are started but not awaited, because this method is
                // synchronous, and it returns without waiting for them.
                ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Uses the current local time formatted as yyyyMMddHHmmssff as the EbzId. That is 16
        /// digits, ending in hundredths of a second, so two calls within the same hundredth of a
        /// second produce the same id.
        /// </summary>
        private string CreateXmlUnsignedPain001Synopsis()
        {
            string result = null;
            try
            {
                DateTime curDate = DateTime.Now;
                string dateString = String.Format("{0:yyyyMMddHHmmssff}", curDate);
                result = CreateXmlUnsignedPain001Synopsis(dateString);
            }
            catch (Exception ex)
            {
                ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Inserts EbzId into a fixed pain.001 synopsis document. Every other element, including
        /// the header, hash, trailer, section and signature info, is constant text. The caller must
        /// supply a value that is valid as XML element text, because EbzId is inserted without
        /// escaping.
        /// </summary>
        private string CreateXmlUnsignedPain001Synopsis(string EbzId)
        {
            string result = null;
            try
            {
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"http://www.stuzza.at/MBS/V7.0.04/EBZ\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.stuzza.at/MBS/V7.0.04/EBZ MBS.EBZ.V7004.xsd\"><MBS_Electronic_Synopsis><GrpHdr><MsgId>2018030109460409F4IE57</MsgId></GrpHdr><EBZCore><EbzHdr><CreDtTm>2018-03-01T09:46:03+01:00</CreDtTm><EbzId>"
                        + EbzId
                        + "</EbzId><HashVal>A1FF954276E0018EF7EC16F7E186E1820F88F49983C6E4D7F1B5C3E7ED85DC1E</HashVal><InstnNm>ELVIE32</InstnNm><OrgSystm>ELBA</OrgSystm><CstmrNm><CpnyNm>SAMPLE-CLUB Region</CpnyNm><Prsn>SYSADMIN</Prsn></CstmrNm></EbzHdr><EbzTrlr><NbOfSctns>1</NbOfSctns><RefCd>3984972830</RefCd><TtlNbOfTxs>1</TtlNbOfTxs><CtrlSum>700.00</CtrlSum></EbzTrlr><EbzSctns><SctnHdr><SctnNb>001</SctnNb><OrdrTpGnrl>SEPA-ÜBERWEISUNG</OrdrTpGnrl><Ref>18030109460339</Ref></SctnHdr><SctnDtls><SeqNb>000001</SeqNb><OrdrTpSpcfc>SCT</OrdrTpSpcfc><Acct CCy=\"EUR\"><IBAN>AT313200000000084400</IBAN></Acct><BtchRef>EU0AOU01</BtchRef><BtchSum Ccy=\"EUR\">700.00</BtchSum><ExctnDt>2018-03-01</ExctnDt><NbOfTxs>1</NbOfTxs><BtchDtls><RsnCd>NR</RsnCd></BtchDtls></SctnDtls><ChckSum>700.00</ChckSum></EbzSctns></EBZCore><XMLDSig><AddtlSgntrInf Id=\"0je89mghyD\"><Dspsr><DspsrNm>Test User Sample</DspsrNm><DspsrNbr>EXAMPLEUSER00001</DspsrNbr></Dspsr></AddtlSgntrInf></XMLDSig></MBS_Electronic_Synopsis></Document>";
            }
            catch (Exception ex)
            {
                ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// The pain.008 counterpart of the timestamp method above. It uses the same 16-digit
        /// format, to hundredths of a second, as the EbzId.
        /// </summary>
        private string CreateXmlUnsignedPain008Synopsis()
        {
            string result = null;
            try
            {
                DateTime curDate = DateTime.Now;
                string dateString = String.Format("{0:yyyyMMddHHmmssff}", curDate);
                result = CreateXmlUnsignedPain008Synopsis(dateString);
            }
            catch (Exception ex)
            {
                ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Inserts EbzId without escaping into a fixed pain.008 synopsis document whose other
        /// elements are constant text. Only the EbzId changes from one call to the next.
        /// </summary>
        private string CreateXmlUnsignedPain008Synopsis(string EbzId)
        {
            string result = null;
            try
            {
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"http://www.stuzza.at/MBS/V7.0.04/EBZ\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.stuzza.at/MBS/V7.0.04/EBZ MBS.EBZ.V7004.xsd\"><MBS_Electronic_Synopsis><GrpHdr><MsgId>2018032712425708JALYUH</MsgId></GrpHdr><EBZCore><EbzHdr><CreDtTm>2018-03-27T12:42:52+02:00</CreDtTm><EbzId>"
                        + EbzId
                        + "</EbzId><HashVal>A952151D54417AABC069F768B010E093A39FFD9742CBA9359A0E2008CD8EF05B</HashVal><InstnNm>ELVIE32</InstnNm><OrgSystm>ELBA</OrgSystm><CstmrNm><CpnyNm>Sample Company</CpnyNm><Prsn>SYSADMIN</Prsn></CstmrNm></EbzHdr><EbzTrlr><NbOfSctns>1</NbOfSctns><RefCd>3448696923</RefCd><TtlNbOfTxs>1</TtlNbOfTxs><CtrlSum>16.00</CtrlSum></EbzTrlr><EbzSctns><SctnHdr><SctnNb>001</SctnNb><OrdrTpGnrl>SEPA-LASTSCHRIFT</OrdrTpGnrl><Ref>18032712425315</Ref></SctnHdr><SctnDtls><SeqNb>000001</SeqNb><OrdrTpSpcfc>COR</OrdrTpSpcfc><Acct CCy=\"EUR\"><IBAN>AT313200000000084400</IBAN></Acct><BtchRef>EU35XQ0M</BtchRef><BtchSum Ccy=\"EUR\">16.00</BtchSum><ExctnDt>2018-03-28</ExctnDt><NbOfTxs>1</NbOfTxs><BtchDtls><RsnCd>NR</RsnCd></BtchDtls></SctnDtls><ChckSum>16.00</ChckSum></EbzSctns></EBZCore><XMLDSig><AddtlSgntrInf Id=\"1jf9j9i3kW\"><Dspsr><DspsrNm>Sample Tester</DspsrNm><DspsrNbr>EXAMPLEUSER00001</DspsrNbr></Dspsr></AddtlSgntrInf></XMLDSig></MBS_Electronic_Synopsis></Document>";
            }
            catch (Exception ex)
            {
                ValnerelLogger.InfoTask(LogType.LogByBatchLogId, ex.ToString());
                ValnerelLogger.InfoTask(LogType.Application, ex.ToString());
            }
            return result;
        }
    }
}
