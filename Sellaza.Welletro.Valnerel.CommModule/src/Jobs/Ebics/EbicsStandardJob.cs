/*
 * Runs EBICS batch items for one contract. The work covers key setup (INI, then HIA), fetching
 * bank keys (HPB), file uploads, and downloads of statement and other order data. Each request is
 * built as signed XML, posted over HTTP and archived with its response as files on the batch log
 * item. ExecuteBatchLogItem dispatches on the item type to SendIniAndHia, SendHpbReq,
 * GenericUpload or GenericDownload; each rebuilds the connection fields from the contract and
 * loads a fresh ClientConfiguration before building requests. For bank id "230", an upload is
 * followed by a polling loop that downloads acknowledgement files and checks their sequence
 * numbers against the contract's session counters. The batch log item, the contract and its
 * sessions are shared and changed in place, then written back through ValnerelIntraService.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Response;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics;
using System.IO;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics
{
    public class EbicsStandardJob : JobBase
    {
        /// <summary>
        /// Platform services used for crypto, HTTP posting, message validation and file-existence
        /// checks; the same instance is handed to every order builder and response parser created
        /// here.
        /// </summary>
        private readonly IHelperManager _specificPlatform;
        /// <summary>
        /// Created in SetData and null before it; DisplayResponseDetail writes downloaded order
        /// data through it, so SetData has to run before any download.
        /// </summary>
        private FileManager _fileManager;
        /// <summary>
        /// The reference never changes, but its contents do: init state, key hashes, private keys,
        /// the key letter id and session counters are all written into this object and saved from
        /// it.
        /// </summary>
        public readonly EbicsStandardContractDTO _contract;
        /// <summary>
        /// From here to _bankKeysAccepted, the connection fields are overwritten from _contract at
        /// the start of SendHpbReq, SendIniAndHia, GenericDownload and GenericUpload, so they hold
        /// the values of the most recent of those calls. InterpreteEbicsResponse reads
        /// _ebicsVersion without setting it, which is why it is only called after one of those
        /// methods has filled the fields.
        /// </summary>
        private string _bic;
        private string _name;
        private string _ort;
        private string _protocol;
        private int _port;
        private string _dns;
        private string _path;
        private string _hostId;
        private string _partnerId;
        private string _userId;
        /// <summary>
        /// Set to 99 in each place it is assigned and passed unchanged to
        /// ClientConfiguration.LoadConfigData.
        /// </summary>
        private int _initState;
        /// <summary>
        /// Set to "H003" before each request; EbicsNameSpaces.GetEbicsXmlns turns it into the
        /// namespace used for signing, validation and response parsing.
        /// </summary>
        private string _ebicsVersion;
        private bool _useCertsAsKeys;
        /// <summary>
        /// True only when the contract's InitState equals BankKeysAccepted at the moment the fields
        /// are refreshed; any other state passes false to LoadConfigData.
        /// </summary>
        private bool _bankKeysAccepted;

        /// <summary>
        /// The contract object is held for the whole job and changed in place. Init state, key
        /// hashes, the key letter id and sessions are written back through
        /// ValnerelIntraService.SaveContract/SaveSession.
        /// </summary>
        public EbicsStandardJob(IHelperManager specificPlatform, EbicsStandardContractDTO c) : base(specificPlatform)
        {
            _specificPlatform = specificPlatform;
            _contract = c;
        }

        /// <summary>
        /// The three properties below only pass through the base-class logger, the log type and the
        /// platform object held here; they add no state of their own.
        /// </summary>
        public IValnerelLogManager ValnerelLogManager
        {
            get { return ValnerelLogger; }
        }

        public LogType ValnerelLogType
        {
            get { return LogType; }
        }

        public IHelperManager ValnerelSpecificPlatform
        {
            get { return _specificPlatform; }
        }

        /// <summary>
        /// The base class stores the services first; the FileManager is then built from the same
        /// platform, service and logger, so both see the same log settings.
        /// </summary>
        public override async Task SetData(IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger,
            BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetailDto,
            string languageCode, LogType logType)
        {
            await base.SetData(valnerelIntraService, valnerelLogger, batchLog, batchLogItem, contractDetailDto, languageCode,
                logType);
            _fileManager = new FileManager(SpecificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        /// <summary>
        /// No login state is kept by this job, so logout only completes the awaiter.
        /// </summary>
        public override async Task ExecLogout()
        {
            await AwaiterHelper.FinaliseAsync();
        }

        /// <summary>
        /// Always reports that no login is needed, whatever the contract or item.
        /// </summary>
        public override async Task<bool> IsLoginRequiredTask()
        {
            await AwaiterHelper.FinaliseAsync();
            return false;
        }

        /// <summary>
        /// Returns Succeeded unconditionally, so this job never asks for user interaction.
        /// </summary>
        public override ExecStateDTO UserInteractionRequired
        {
            get { return ExecStateDTO.Succeeded; }
        }

        /// <summary>
        /// No bank contact happens here. The method records the item, registers the session types
        /// this contract may run, and returns IspContinue so that processing goes on. The generated
        /// logGuid only ties the entry and exit log lines together.
        /// </summary>
        public override async Task<ExeResult> ExecLogin(BatchLogItemDTO item)
        {
            string logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.InfoTask(LogType,
                "LogGuid = \"{0}\" Entered EbicsJob.ExecLogin: BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" ContractDetailDto.Number = \"{3}\"",
                logGuid, BatchLogDto.Id, item.Id, ContractDetailDto.Number);
            // Stored on the base class so that GetSwCode, GetSwVersion and later calls read this
            // item through BatchLogItemDto.
            BatchLogItemDto = item;

            await SavePossibleSessions(logGuid);

            var status = ExeStatus.IspContinue;

            await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit EbicsJob.ExecLogin:  ExeStatus = \"{1}\"",
                logGuid, status);

            return new ExeResult
            {
                Status = status
            };
        }

        /// <summary>
        /// Reads the value attribute of the ebicsswcode element from the current item's Parameter
        /// XML through XmlUtil, with a fixed string as the last argument. BatchLogItemDto must
        /// already be set by ExecLogin or ExecuteBatchLogItem, or this dereferences null.
        /// </summary>
        internal override string GetSwCode()
        {
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter, "ebicsswcode", "value", "VALNEREL NG NOVA");
        }

        /// <summary>
        /// Same lookup as GetSwCode for the ebicsswversion element, with its own fixed string as
        /// the last argument.
        /// </summary>
        internal override string GetSwVersion()
        {
            return XmlUtil.GetAttributeValue(BatchLogItemDto.Parameter, "ebicsswversion", "value", "2, 0, 0, 0");
        }

        /// <summary>
        /// Drives one item from start to end. It marks the item Running and saves it, dispatches on
        /// the item type, and turns any exception into Failed with a report. It then settles the
        /// final state and saves the item with its finish time. Callers get no return value; the
        /// outcome is only in the saved item.
        /// </summary>
        public override async Task ExecuteBatchLogItem(BatchLogItemDTO item)
        {
            // The null check comes before anything else, because the item is dereferenced for
            // logging and for every state change below.
            if (item == null)
            {
                await ValnerelLogger.FatalTask(LogType,
                    "ArgumentNullException in EbicsJob.ExecuteBatchLogItem: BatchLogItemDTO is NULL!");
                throw new ArgumentNullException("item", "BatchLogItemDTO is mandatory!");
            }

            var logGuid = Guid.NewGuid().ToString();
            await ValnerelLogger.DebugTask(LogType,
                "LogGuid = \"{0}\" Entered EbicsJob.ExecuteBatchLogItem:  BatchLogDTO.Id = \"{1}\" BatchLogItemDTO.Id = \"{2}\" BatchLogItemDTO.Type = \"{3}\"",
                logGuid, BatchLogDto.Id, item.Id, item.Type);

            // The item is saved as Running before any network work. SaveJobResult and the final
            // fallback later only treat New or Running as undecided, so this starting state
            // matters.
            BatchLogItemDto = item;
            BatchLogItemDto.StartedAt = DateTime.Now;
            BatchLogItemDto.State = ItemExecStateDTO.Running;
            await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);

            // Stays Unknown for INI and HPB items. Upload and download cases set it, and for LSV+
            // it is set before the goto into the DTA case.
            var usedDataType = DataType.Unknown;
            var sourceFile = string.Empty;

            try
            {
                switch (BatchLogItemDto.Type)
                {
                    case SessionTypeDTO.EbicsUploadIni:
                        await ValnerelLogger.InfoTask(LogType, "Start upload INI and HIA.");
                        // SendIniAndHia returns the final state itself and also writes DetailInfo,
                        // so nothing else is derived for this case.
                        BatchLogItemDto.State = await SendIniAndHia(logGuid);
                        break;
                    case SessionTypeDTO.EbicsUploadHpb:
                        await ValnerelLogger.InfoTask(LogType, "Start download HPB.");
                        // SendHpbReq takes no log id; like SendIniAndHia it returns the state and
                        // fills DetailInfo.
                        BatchLogItemDto.State = await SendHpbReq();
                        break;
                    case SessionTypeDTO.EbicsUploadDta:
                        // This check is not redundant. The LSV+ case reaches this block through
                        // goto while the item type is still EbicsUpload_Valnerel_LsvPlus. The
                        // check stops the DTA type and source file from overwriting the LSV+
                        // values set there.
                        if (BatchLogItemDto.Type == SessionTypeDTO.EbicsUploadDta)
                        {
                            usedDataType = DataType.Dta;
                            // Only the FileName of the result from GetSourceFile is kept; the
                            // upload later fails with a "Cannot find file" message if that path
                            // does not exist.
                            sourceFile = (await GetSourceFile("DTA", LogType.LogByBatchLogId, logGuid)).FileName;
                            await ValnerelLogger.InfoTask(LogType, "Start upload DTA. ({0})", sourceFile);
                        }

                        BriritorAckState briritorAckState = null;
                        // Only for bank id "230". Before uploading, every acknowledgement still
                        // waiting at the bank is downloaded, so that the ack polled after this
                        // upload belongs to it.
                        if (_contract.Contract.BankId == "230")
                        {
                            // Returns the sequence number of the last pending acknowledgement
                            // found, or an empty string if there was none.
                            var resValue = await SearchUnecpectedAck(usedDataType);
                            if (!String.IsNullOrWhiteSpace(resValue))
                            {
                                // Convert.ToInt32 throws on a non-numeric sequence number. The
                                // catch below then marks the item Failed before any upload is
                                // attempted.
                                await UpdateBriritorSeqStatisticUnExpected(Convert.ToInt32(resValue));
                            }

                            // Snapshot of the session counters before the upload. It is compared
                            // with the values after the acknowledgement check, and both end up in
                            // the BriritorSeq.xml attachment.
                            briritorAckState = GetNewBriritorAckState();
                        }

                        {
                            // For bank "230", GenericUpload leaves the item state untouched on
                            // success, so it stays Running for the acknowledgement loop. For other
                            // banks, it already saves Succeeded or Failed itself.
                            var rc = await GenericUpload(usedDataType, sourceFile);

                            await ValnerelLogger.InfoTask(LogType, "End of upld. (success: {0}; errmsg: {1}",
                                rc.Success ? "true" : "false", String.IsNullOrWhiteSpace(rc.ErrMsg) ? "empty" : rc.ErrMsg);

                            if (rc.Success && _contract.Contract.BankId == "230")
                            {
                                // Up to 15 polls. The first waits 60 seconds and every later one
                                // waits 15, so the longest wait is 60 + 14 × 15 = 270 seconds
                                // before the last attempt.
                                var maxAttempts = 15;
                                for (var loop = 0; loop < maxAttempts; loop++)
                                {
                                    var waitSeconds = loop > 0 ? 15 : 60;

                                    // Waiting is saved with a progress text before the delay, so
                                    // the item does not show as Running while nothing is
                                    // happening.
                                    BatchLogItemDto.State = ItemExecStateDTO.Waiting;
                                    BatchLogItemDto.DetailInfo = GetDetailInfo(0,
                                        string.Format("Wait {0} seconds to 'Get ACK' from BRIRITOR. Attempt {1} of {2}.",
                                            waitSeconds, (loop + 1), maxAttempts), null, LogType);
                                    await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);

                                    // Warten, bis BRIRITOR die Bestätigungs-Datei (ACK) erzeugt hat
                                    await Task.Delay(waitSeconds * 1000);

                                    // Set back to Running before polling. GetBriritorAck may leave
                                    // the state unchanged when no data arrives, and the check
                                    // after the loop relies on an undecided state then.
                                    BatchLogItemDto.State = ItemExecStateDTO.Running;
                                    BatchLogItemDto.DetailInfo = GetDetailInfo(0, "Get ACK from BRIRITOR.", null,
                                        LogType.LogByBatchLogId);
                                    await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);

                                    // True on the fifteenth pass (loop = 14). Only then does
                                    // GetBriritorAck turn "no data" into Waiting instead of
                                    // letting the loop go on.
                                    var isLastLoop = loop + 1 == maxAttempts;
                                    // Returns true once an acknowledgement file was read, whether
                                    // it confirmed or rejected the upload, and that ends the
                                    // polling early.
                                    var successAck = await GetBriritorAck(rc, usedDataType, isLastLoop);
                                    if (successAck)
                                        break;
                                }

                                // Reads the session counters again after
                                // CheckSeqNumber/UpdateBriritorSeqStatisticUnExpected may have changed
                                // them. This must run after the loop, and briritorAckState must not be
                                // null here, which the bank "230" branch above guarantees.
                                SetNewBriritorAckState(ref briritorAckState);

                                // The before and after counter values are serialized and attached
                                // to the item as BriritorSeq.xml, next to the request and response
                                // files.
                                var orderDataBriritorStatistic = briritorAckState.GetXmlInfo();
                                AddFile2BatchLogItem(orderDataBriritorStatistic, "BriritorSeq.xml", "BRIRITOR.SEQ",
                                    FilePurposeDTO.EbicsTransferFileUpload);
                            }

                            // States already set by GenericUpload, SaveJobResult or GetBriritorAck
                            // are kept. Only a state still New or Running is derived here from the
                            // upload result, with its error text or "OK" as detail.
                            if ((BatchLogItemDto.State == ItemExecStateDTO.New)
                                || (BatchLogItemDto.State == ItemExecStateDTO.Running))
                            {
                                if (rc.Success)
                                {
                                    BatchLogItemDto.State = ItemExecStateDTO.Succeeded;
                                }
                                else
                                {
                                    BatchLogItemDto.State = ItemExecStateDTO.Failed;
                                }
                                BatchLogItemDto.DetailInfo = GetDetailInfo(0, string.IsNullOrWhiteSpace(rc.ErrMsg) ? "OK" : rc.ErrMsg, null, LogType);
                            }
                        }

                        break;
                    // Selects the LSV+ data type and source file, then jumps into the DTA case.
                    // Its source lookup uses a new Guid rather than logGuid as the log key.
                    case SessionTypeDTO.EbicsUpload_Valnerel_LsvPlus:
                        usedDataType = DataType.LsvPlus;
                        sourceFile = (await GetSourceFile("DTA", LogType.LogByBatchLogId, Guid.NewGuid().ToString())).FileName;
                        await ValnerelLogger.InfoTask(LogType, "Start upload LSV+. ({0})", sourceFile);
                        goto case SessionTypeDTO.EbicsUploadDta;
                    // The four download types share one block. The data type picked here selects
                    // the EBICS order type inside GenericDownload.
                    case SessionTypeDTO.EbicsDownloadMt940:
                    case SessionTypeDTO.EbicsDownloadEsr:
                    case SessionTypeDTO.EbicsDownloadZz2:
                    case SessionTypeDTO.EbicsDownload_BRIRITOR_FT63:
                        if (BatchLogItemDto.Type == SessionTypeDTO.EbicsDownloadMt940)
                        {
                            usedDataType = DataType.MT940;
                            await ValnerelLogger.InfoTask(LogType, "Start download MT940.");
                        }
                        else if (BatchLogItemDto.Type == SessionTypeDTO.EbicsDownloadEsr)
                        {
                            usedDataType = DataType.Esr;
                            await ValnerelLogger.InfoTask(LogType, "Start download ESR.");
                        }
                        else if (BatchLogItemDto.Type == SessionTypeDTO.EbicsDownloadZz2)
                        {
                            usedDataType = DataType.Devisen;
                            await ValnerelLogger.InfoTask(LogType, "Start download Exchange rates.");
                        }
                        else if (BatchLogItemDto.Type == SessionTypeDTO.EbicsDownload_BRIRITOR_FT63)
                        {
                            // The FT63 download is only allowed for bank id "230"; any other bank
                            // throws, and the catch below marks the item Failed.
                            if (_contract.Contract.BankId != "230")
                            {
                                throw new Exception("DTA Protokoll??");
                            }
                            usedDataType = DataType.FT63;
                            await ValnerelLogger.InfoTask(LogType, "Start download FT63.");
                        }

                        {
                            // Starts with Success and Nodata both true and as the primary job, so
                            // GenericDownload records its own result on the item through
                            // SaveJobResult.
                            var rc = await GenericDownload(usedDataType, true, true, true);

                            await ValnerelLogger.InfoTask(LogType, "End of dnld. (success: {0}; nodata: {1}; datalen: {2}; message: {3}",
                               rc.Success ? "true" : "false", rc.Nodata ? "true" : "false", rc.DataLen, rc.ErrMsg.Length == 0 ? "empty" : rc.ErrMsg);

                            // Nodata is tested before Success. GenericDownload sets Nodata on its
                            // error paths as well as on return code "090005". Unknown is neither
                            // New nor Running, so the final fallback below leaves it as it is.
                            if (rc.Nodata)
                            {
                                BatchLogItemDto.State = ItemExecStateDTO.Unknown; // don't change state. Post function will do.
                            }
                            else if (rc.Success)
                            {
                                BatchLogItemDto.State = ItemExecStateDTO.Succeeded;
                            }
                            else // Nicht erfolgreich
                            {
                                BatchLogItemDto.State = ItemExecStateDTO.Failed;
                            }

                            // The detail text is the download's error text, or "OK" when that is
                            // empty; it replaces whatever SaveJobResult wrote inside
                            // GenericDownload.
                            BatchLogItemDto.DetailInfo = GetDetailInfo(0, string.IsNullOrWhiteSpace(rc.ErrMsg) ? "OK" : rc.ErrMsg, null, LogType.LogByBatchLogId);
                        }


                        break;
                    // Any item type not listed throws here, and the catch below turns that into a
                    // Failed item with the exception text.
                    default:
                        throw new NotImplementedException();
                }
            }
            catch (Exception ex)
            {
                // item and BatchLogItemDto refer to the same object. A detail text already written
                // before the exception, for example by SaveJobResult, is kept, and the generic
                // error report only fills an empty one.
                if (string.IsNullOrWhiteSpace(item.DetailInfo))
                {
                    BatchLogItemDto.DetailInfo = GetDetailInfo(1,
                        "Fehler: Der Auftrag/Job konnte nicht ausgeführt werden:\r\n" + "\r\n" + ex, null, LogType);
                }

                BatchLogItemDto.State = ItemExecStateDTO.Failed;
            }

            // Any state still undecided after dispatch counts as failure, so an item is never
            // saved as New or Running at the end of this method.
            if ((BatchLogItemDto.State == ItemExecStateDTO.New)
            || (BatchLogItemDto.State == ItemExecStateDTO.Running))
            {
                BatchLogItemDto.State = ItemExecStateDTO.Failed;
            }

            // The finish time is set here as well as in SaveJobResult. The value saved last, at
            // this point, is the one that stays.
            BatchLogItemDto.FinishedAt = DateTime.Now;
            await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);

            await ValnerelLogger.DebugTask(LogType,
                "LogGuid = \"{0}\" Exit EbicsJob.ExecuteBatchLogItem: BatchLogItemDTO.State = \"{1}\" BatchLogItemDTO.DetailInfo = \"{2}\"",
                logGuid, item.State, item.DetailInfo);
        }

        #region AckHandling

        /// <summary>
        /// Downloads one acknowledgement file after an upload and maps it to an item state. Only
        /// DTA, DTA without signature, and LSV+ data are handled; for any other type the switch
        /// does nothing and false is returned. The return value is true only when an
        /// acknowledgement object was parsed.
        /// </summary>
        private async Task<bool> GetBriritorAck(GenericUploadRc rc, DataType usedDataType, bool lastAttempt)
        {
            // Passed as GenericDownload's isPrimayJob argument, so the download records its own
            // result on the item as a primary job would.
            var isSecondJob = true;
            var successAck = false;
            string detailInfo;

            switch (usedDataType)
            {
                case DataType.Dta:
                case DataType.DtaOhneUnterschrift:
                case DataType.LsvPlus:
                    //"Datei gesendet. Jetzt Ack-Datei holen."
                    await ValnerelLogger.InfoTask(LogType, "Start download ACK file.");

                    var genDwnLdRc = await GenericDownload(usedDataType, true, true, isSecondJob);

                    await ValnerelLogger.InfoTask(LogType, "End of dnld. (success: {0}; nodata: {1}; datalen: {2}; message: {3}",
                        genDwnLdRc.Success ? "true" : "false", genDwnLdRc.Nodata ? "true" : "false", genDwnLdRc.DataLen, genDwnLdRc.ErrMsg.Length == 0 ? "empty" : genDwnLdRc.ErrMsg);

                    // Defaults to the upload's error text, or "OK". The acknowledgement branches
                    // below replace it where they have something more specific.
                    detailInfo = string.IsNullOrWhiteSpace(rc.ErrMsg) ? "OK" : rc.ErrMsg;

                    bool saveState = true;
                    // No data yet: on earlier attempts nothing is saved, so the polling loop
                    // simply tries again. Only on the last attempt is the item left Waiting.
                    if (genDwnLdRc.Nodata)
                    {
                        if (lastAttempt)
                        {
                            BatchLogItemDto.State = ItemExecStateDTO.Waiting;
                        }
                        else
                        {
                            saveState = false;
                        }
                    }
                    else if (genDwnLdRc.Success && genDwnLdRc.Ack != null)
                    {
                        successAck = true;

                        // The sequence number is checked before the confirmation text is read, so
                        // the session counters move forward for both positive and negative
                        // acknowledgements. A non-empty result is the sequence error message.
                        var resValue = await CheckSeqNumber(Convert.ToInt32(genDwnLdRc.Ack.SeqNumber), GetAcceptSeq(false));
                        if (genDwnLdRc.Ack.MsgConfirm == "ACK")
                        {
                            //"Einlieferung von der Bank erfolgreich ACK-verifiziert";
                            if (String.IsNullOrWhiteSpace(resValue))
                            {
                                detailInfo = "OK (Confirmed by BRIRITOR with 'ACK')";
                                BatchLogItemDto.State = ItemExecStateDTO.Succeeded;
                            }
                            else
                            {
                                //"Einlieferung von der Bank ACK-verifiziert, aber Sequenz-Fehleingabe";
                                detailInfo = resValue;
                                // Done marks an acknowledged upload whose sequence number did not
                                // match; the mismatch text becomes the detail instead of the
                                // confirmation text.
                                BatchLogItemDto.State = ItemExecStateDTO.Done;
                            }
                        }
                        else
                        {
                            //"Einlieferung nachträglich von der Bank abgelehnt NAK";
                            detailInfo = "Rejected by BRIRITOR ('NAK'); Reason: " + genDwnLdRc.Ack.ErrorCode;
                            // Any MsgConfirm value other than "ACK" is treated as a rejection,
                            // with the acknowledgement's error code in the detail.
                            BatchLogItemDto.State = ItemExecStateDTO.Failed;
                        }

                    }
                    else
                    {
                        // Reached when data came back but either the download failed or no
                        // acknowledgement could be parsed from it.
                        BatchLogItemDto.State = ItemExecStateDTO.Failed;
                    }

                    if (saveState)
                    {
                        BatchLogItemDto.DetailInfo = GetDetailInfo(0, detailInfo, null, LogType);
                        // setDoneNoAck is genuine no-data, which is true only on the last-attempt
                        // branch above, so it forces Waiting. In the other branches the state has
                        // already left New and Running, so the call only sets the finish time, may
                        // replace a detail text shorter than 15 characters, and saves.
                        await SaveJobResult(1, "000000 (EBICS_OK)", genDwnLdRc.Nodata, LogType);
                    }
                    break;
            }

            return successAck;
        }

        /// <summary>
        /// Drains pending acknowledgement files for bank "230" and returns the sequence number of
        /// the last one, or an empty string. Each pass downloads one file as a secondary job, so
        /// its result lands in the return object rather than on the item, except on an exception
        /// inside GenericDownload, which saves Failed.
        /// </summary>
        private async Task<string> SearchUnecpectedAck(DataType usedDataType)
        {
            var lastSeqNumber = string.Empty;
            if (_contract.Contract.BankId != "230") // Nur BRIRITOR
                return lastSeqNumber;

            // Repeats until a download returns nothing usable. The loop has no attempt limit, so
            // it ends only when the bank has no further acknowledgement to deliver.
            while (true)
            {
                // The default result reads as "no data", so data types outside the list below
                // leave the loop on the first pass with an empty string.
                var rc = new GenericDownloadRc
                {
                    Ack = null,
                    Nodata = true,
                    DataLen = 0,
                    ErrMsg = string.Empty,
                    SecondJobErrMsg = string.Empty,
                    SecondJobRc = 0,
                    Success =  false
                };

                switch (usedDataType)
                {
                    case DataType.Dta:
                    case DataType.DtaOhneUnterschrift:
                    case DataType.MT101:
                    case DataType.LsvPlus:
                        // Noch detailliere unbekannte Ack Dateien untersuchen.
                        await ValnerelLogger.InfoTask(LogType, "Start download unexpected ACK file.");

                        rc = await GenericDownload(usedDataType, true, true, false);

                        await ValnerelLogger.InfoTask(LogType, "End of dnld. (success: {0}; nodata: {1}",
                            rc.Success ? "true" : "false", rc.Nodata ? "true" : "false");

                        break;
                }

                // No data, zero length or no parsed acknowledgement all end the search. Example:
                // two pending files with sequence numbers 17 and 18 followed by an empty download
                // return "18".
                if ((rc.DataLen == 0) || (rc.Nodata) || (rc.Ack == null))
                {
                    return lastSeqNumber;
                }

                lastSeqNumber = rc.Ack.SeqNumber;
            }
        }

        #endregion

        #region INI/HIA

        /// <summary>
        /// Fetches the bank's public keys (HPB). It refreshes the connection fields, loads the
        /// configuration, builds and signs the request, posts it, and archives request and
        /// response. It then checks the three response codes; on success it parses the keys, stores
        /// their hashes and marks the contract HpbReceived. Any exception is turned into Failed
        /// with the exception text as detail.
        /// </summary>
        private async Task<ItemExecStateDTO> SendHpbReq()
        {
            var detailInfo = string.Empty;

            try
            {
                // Daten für den Zugriff
                var config = new ClientConfiguration(this);
                var uri = new Uri(_contract.Url);
                _bic = _contract.Contract.BankId;
                _name = _contract.Contract.BankName;
                _ort = _contract.Contract.BankOrt;
                _protocol = uri.Scheme;
                _port = uri.Port;
                _dns = uri.Host;
                _path = uri.PathAndQuery;
                _hostId = _contract.HostId;
                _partnerId = _contract.PartnerId;
                _userId = _contract.UserId;
                // Init state 99, version "H003" and no certificates are fixed values. Only the
                // bank-keys-accepted flag depends on the contract's saved InitState.
                _initState = 99;
                _ebicsVersion = "H003";
                _useCertsAsKeys = false;
                _bankKeysAccepted = _contract.InitState == EbicsInitStateDTO.BankKeysAccepted;

                await config.LoadConfigData(_bic, _name, _ort, _protocol, _port, _dns, _path, _hostId, _partnerId,
                    _userId, _initState, _ebicsVersion, _useCertsAsKeys, _bankKeysAccepted);

                var orderType = new OrderTypeHpbData(ValnerelLogger, LogType, _specificPlatform, _hostId, _partnerId, _userId, config, _ebicsVersion);
                var requestData = await orderType.CreateXml();
                var ebicsXmlns = EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion);
                // Signed with the authentication keys from the HIA key set; the signed XML
                // replaces requestData through the out argument.
                _specificPlatform.CryptoManager.GetCryptoService().SignXmlWithMultipleFragments(false, ebicsXmlns,
                    config.KeysHiaAuth.RsaKeys, requestData, out requestData);

                // Wohin
                var requestCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                requestCheck.AnalyseMessage(ebicsXmlns);
                requestCheck.DisplayDebugResult("Validation Result: HPB Message to send.");

                // Example: the plain declaration is replaced by itself followed by two XML
                // comments holding the absolute URL and the current time. This only affects the
                // archived copy, not the request actually posted.
                const string xmlVersionHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                var xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), "ReqHpb.xml", "Ebi.001",
                 FilePurposeDTO.EbicsTransferFileUpload);

                // Anfrage an Bank senden
                string responseString = null;
                // The post is synchronous and returns the body through the out argument. Network
                // errors surface as exceptions caught below.
                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out responseString);

                AddFile2BatchLogItem(responseString, "RespHpb.xml", "Ebi.002",
                 FilePurposeDTO.EbicsTransferFileUpload);

                var responseCheck = _specificPlatform.GetXEbicsTestManager(responseString);
                responseCheck.AnalyseMessage(ebicsXmlns);
                responseCheck.DisplayDebugResult("Validation Result: Response on HPB Message.");

                string headerRc;
                string headerReportText;
                string reportTextText;
                string bodyRc;
                // Throws when the response lacks a single header or body element or their return
                // codes; the catch turns that into a Failed item.
                InterpreteEbicsResponse(responseString, out headerRc, out headerReportText,
                    out reportTextText, out bodyRc);

                // All three must match exactly: header code "000000", report code "[EBICS_OK]",
                // and body code "000000". Any other value, including a differently formatted
                // report code, counts as failure.
                var success = (headerRc == "000000") && (headerReportText == "[EBICS_OK]") && (bodyRc == "000000");

                if (success)
                {
                    // The parser receives the same configuration object that
                    // SaveBanksPublicKeyHash reads from, so parsing comes first. On failure none
                    // of this runs and the contract's init state is left as it was.
                    var responseParser = new ResponseTypeHpbData(SpecificPlatform, responseString, config, _ebicsVersion);

                    responseParser.ParseResponse();                    

                    if (success)
                        await SaveBanksPublicKeyHash(config);

                    await ErfolgHpbMeldungSpeichern(success);
                }

                // The same report layout is used for INI and HIA. Placeholders {1} to {5} take the
                // order name, header code, report code, report text and body code.
                var meldungFormat =
                    StringResource.DieUebermittlungWar + " {1}.\r\n\n\r" +
                    StringResource.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    StringResource.ReturnCode + ": {2}\r\n\t" +
                    StringResource.ReportText + ": {3} ('{4}')\r\n" +
                    StringResource.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    StringResource.ReturnCode + ": {5}";

                var meldung = string.Format(meldungFormat,
                    success ? StringResource.erfolgreich : StringResource.fehlerhaft, "HPB",
                    headerRc, headerReportText, reportTextText, bodyRc);

                if (success)
                    meldung += "\r\n" + "\r\n" + (StringResource.DieOeffentlichenSchluesselWurden);

                await ValnerelLogger.InfoTask(LogType, meldung);


                // Detail level 0 on success and 1 on failure; the returned state below matches the
                // same success flag.
                BatchLogItemDto.DetailInfo = GetDetailInfo(success ? 0 : 1, meldung, null, LogType);

                if (!success)
                {
                    return ItemExecStateDTO.Failed;
                }
                else
                {
                    return ItemExecStateDTO.Succeeded;
                }

            }
            catch (Exception ex)
            {
                // The exception is put into the detail text, and the code below logs it and
                // returns Failed.
                detailInfo = GetDetailInfo(1,
                    "Fehler: Der Auftrag/Job konnte nicht ausgeführt werden:\r\n" + "\r\n" + ex, null,
                    LogType.LogByBatchLogId);
            }

            if (!string.IsNullOrEmpty(detailInfo))
                await ValnerelLogger.InfoTask(LogType, detailInfo);

            try
            {
                BatchLogItemDto.DetailInfo = detailInfo;
                return ItemExecStateDTO.Failed;
            }
            catch (Exception ex)
            {
                detailInfo = ex.ToString();
            }

            await ValnerelLogger.InfoTask(LogType, detailInfo);

            return ItemExecStateDTO.Failed;
        }

        /// <summary>
        /// Takes the two hash strings produced by the loaded configuration and stores them in the
        /// contract's hash fields. It writes the same fixed constant into both public key fields,
        /// then saves the whole contract.
        /// </summary>
        private async Task SaveBanksPublicKeyHash(ClientConfiguration config)
        {
            const string dummyHash = "Otto sagt: Bin ja gespannt, wann der Professor das sieht! ;-)";
            string PubKeyHashAuth;
            string PubKeyHashCrypt;
            config.GetSchluesselDaten4TextBox(out PubKeyHashAuth, out PubKeyHashCrypt);

            _contract.CryptoBankPublicKeyHash = PubKeyHashAuth;
            _contract.AuthBankPublicKeyHash = PubKeyHashCrypt;
            _contract.CryptoBankPublicKey = dummyHash;
            _contract.AuthBankPublicKey = dummyHash;

            await ValnerelIntraService.SaveContract(_contract);
        }

        /// <summary>
        /// Creates the key letter as an HTML file, records its file id on the contract, and saves
        /// the contract. Exceptions inside the try are only logged, so the caller continues.
        /// KeyLetterFileId then keeps its old value, and a later CheckKeyLetter tries again if it
        /// is still empty.
        /// </summary>
        internal async Task SaveMyInitLetter(ClientConfiguration config)
        {
            ExceptionDispatchInfo capturedException = null;

            var name = "IniLett.html";
            // Name and path are handed to CreateEmptyFile as file metadata; the place actually
            // written to is the path returned by GetFilePath.
            var path = "c:\\data";

            var fileId = await ValnerelIntraService.CreateEmptyFile(_contract.Contract.Id, Guid.Empty, name, path, name, path, "EBICS.INIBRIEF", FilePurposeDTO.EbicsInit);
            var filename = await ValnerelIntraService.GetFilePath(fileId);

            try
            {
                var iniLetter = new KeyLetter(SpecificPlatform, ValnerelIntraService, ValnerelLogger, LogType, config.KeysIni, config.KeysHiaAuth, config.KeysHiaCryp);
                await iniLetter.CreateHtmlLetter(_partnerId, _userId, filename);

                await ValnerelIntraService.UpdateFile(fileId);

                _contract.KeyLetterFileId = fileId;

                await ValnerelIntraService.SaveContract(_contract);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "Exception in EbicsJob.SaveMyInitLetter");
            }
        }

        /// <summary>
        /// Sends INI and then HIA with one configuration. HIA is only sent after INI succeeded, and
        /// each outcome is saved to the contract's init state before its report is built. The
        /// returned state reflects the last message sent; any exception gives Failed with the
        /// exception text as detail.
        /// </summary>
        private async Task<ItemExecStateDTO> SendIniAndHia(string logGuid)
        {
            ExceptionDispatchInfo capturedException = null;
            var detailInfo = string.Empty;

            try
            {
                // Beinhaltet auch die geladenen Daten
                var config = new ClientConfiguration(this);
                var uri = new Uri(_contract.Url);

                // Verbindungs-Daten
                _bic = _contract.Contract.BankId;
                _name = _contract.Contract.BankName;
                _ort = _contract.Contract.BankOrt;
                _protocol = uri.Scheme;
                _port = uri.Port;
                _dns = uri.Host;
                _path = uri.PathAndQuery;
                _hostId = _contract.HostId;
                _partnerId = _contract.PartnerId;
                _userId = _contract.UserId;
                _initState = 99;
                _ebicsVersion = "H003";
                _useCertsAsKeys = false;
                _bankKeysAccepted = _contract.InitState == EbicsInitStateDTO.BankKeysAccepted;

                await config.LoadConfigData(_bic, _name, _ort, _protocol, _port, _dns, _path, _hostId, _partnerId, _userId, _initState, _ebicsVersion, _useCertsAsKeys, _bankKeysAccepted);

                // The INI request is built from the loaded configuration and, unlike HPB and HIA,
                // no signing call is made on it here before it is posted.
                var iniOrder = new OrderTypeIniData(ValnerelLogger, LogType, _specificPlatform, _hostId, _partnerId, _userId, config, _ebicsVersion);

                var requestData = await iniOrder.CreateXml();

                var ebicsXmlns = EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion);
                var iniCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                iniCheck.AnalyseMessage(ebicsXmlns);
                iniCheck.DisplayDebugResult("Validation Result: INI Message to send.");

                const string xmlVersionHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                var xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                
                // Request and response are archived under fixed names, so a repeated run for the
                // same item adds files with the same names again.
                AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), "ReqIni.xml", "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                string responseString = null;
                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out responseString);
                
                AddFile2BatchLogItem(responseString, "RespIni.xml", "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                var iniResponseCheck = _specificPlatform.GetXEbicsTestManager(responseString);
                iniResponseCheck.AnalyseMessage(ebicsXmlns);
                iniResponseCheck.DisplayDebugResult("Validation Result: Response on INI Message.");

                string headerRc;
                string headerReportText;
                string reportTextText;
                string bodyRc;

                InterpreteEbicsResponse(responseString, out headerRc, out headerReportText, out reportTextText, out bodyRc);

                bool successIni = (headerRc == "000000") && (headerReportText == "[EBICS_OK]") && (bodyRc == "000000");

                // INI success sets IniReceived. A failure only sets IniRejected when the contract
                // is still in its Initial state.
                await ErfolgIniMeldungSpeichern(successIni);

                var meldungFormat =
                    StringResource.DieUebermittlungWar + " {1}.\r\n\n\r" +
                    StringResource.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    StringResource.ReturnCode + ": {2}\r\n\t" +
                    StringResource.ReportText + ": {3} ('{4}')\r\n" +
                    StringResource.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    StringResource.ReturnCode + ": {5}";

                var meldung = string.Format(meldungFormat,
                    successIni ? StringResource.erfolgreich : StringResource.fehlerhaft, "INI",
                    headerRc, headerReportText, reportTextText, bodyRc);

                await ValnerelLogger.InfoTask(LogType, meldung);

                BatchLogItemDto.DetailInfo = GetDetailInfo(successIni ? 0 : 1, meldung, null, LogType);

                // On INI failure HIA is not attempted, and the INI report stays as the item's
                // detail.
                if (!successIni)
                {
                    return ItemExecStateDTO.Failed;
                }

                var hiaOrder = new OrderTypeHiaData(ValnerelLogger, LogType, _specificPlatform, _hostId, _partnerId, _userId, config, _ebicsVersion);
                
                var requestData2 = await hiaOrder.CreateXml();
                var hiaCheck = _specificPlatform.GetXEbicsTestManager(requestData2);
                hiaCheck.AnalyseMessage(ebicsXmlns);
                hiaCheck.DisplayDebugResult("Validation Result: HIA Message to send.");

                // xmlWithTag was built before the INI post, so the archived HIA request carries
                // the INI time stamp.
                AddFile2BatchLogItem(requestData2.Replace(xmlVersionHeader, xmlWithTag), "ReqHia.xml", "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                string responseString2 = null;
                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData2, out responseString2);

                AddFile2BatchLogItem(responseString2, "RespHia.xml", "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                var hiaResponseCheck = _specificPlatform.GetXEbicsTestManager(responseString2);
                hiaResponseCheck.AnalyseMessage(ebicsXmlns);
                hiaResponseCheck.DisplayDebugResult("Validation Result: Response on HIA Message.");

                InterpreteEbicsResponse(responseString2, out headerRc, out headerReportText, out reportTextText, out bodyRc);

                bool successHia = (headerRc == "000000") && (headerReportText == "[EBICS_OK]") && (bodyRc == "000000");
                
                // HIA success sets HiaReceived. A failure only sets HiaRejected when INI had been
                // received.
                await ErfolgHiaMeldungSpeichern(successHia);

                var meldung2 = string.Format(meldungFormat,
                    successHia ? StringResource.erfolgreich : StringResource.fehlerhaft, "HIA",
                    headerRc, headerReportText, reportTextText, bodyRc);

                await ValnerelLogger.InfoTask(LogType, meldung2);

                // Replaces the INI report, so after success the item's detail shows only the HIA
                // report; the INI report remains in the log.
                BatchLogItemDto.DetailInfo = GetDetailInfo(successHia ? 0 : 1, meldung2, null, LogType);
                
                if (!successHia)
                {
                    return ItemExecStateDTO.Failed;
                }
                else
                {
                    return ItemExecStateDTO.Succeeded;
                }               
            }
            catch (Exception ex)
            {
                // Captured so that it can be logged with the log GUID after the catch block, where
                // awaiting is also possible.
                capturedException = ExceptionDispatchInfo.Capture(ex);
                detailInfo = GetDetailInfo(1,
                    "Fehler: Der Auftrag/Job konnte nicht ausgeführt werden:\r\n" + "\r\n" + ex, null, LogType);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Exception in SendIniAndHia", logGuid);
            }

            BatchLogItemDto.DetailInfo = detailInfo;
            return ItemExecStateDTO.Failed;
        }

        #endregion

        #region SavePossibleSessions

        /// <summary>
        /// Registers the session types this contract may run; bank id "230" gets three more.
        /// SaveSessions is defined outside this class, and it receives the list together with the
        /// log GUID and log type.
        /// </summary>
        internal async Task SavePossibleSessions(string logGuid)
        {
            var possibleSessions = new List<int> {200, 201, 211, 221, 100, 105};
            if (_contract.Contract.BankId == "230")
            {
                possibleSessions.Add(251);
                possibleSessions.Add(216);
                possibleSessions.Add(101);
            }
            await SaveSessions(possibleSessions, logGuid, LogType);
        }

        #endregion

        /// <summary>
        /// Overwrites the stored client private key string and saves the contract at once.
        /// </summary>
        internal async Task SavePrivateKeys(string keys)
        {
            _contract.CryptoClientPrivateKey = keys;
            await ValnerelIntraService.SaveContract(_contract);
        }

        /// <summary>
        /// A null, empty or whitespace-only stored value comes back as an empty string, so callers
        /// never receive null.
        /// </summary>
        internal string GetPrivateKeys()
        {
            if (string.IsNullOrWhiteSpace(_contract.CryptoClientPrivateKey))
                return string.Empty;

            return _contract.CryptoClientPrivateKey;
        }
              
        /// <summary>
        /// Extracts the return codes from an EBICS key management response. The report text is
        /// split into a bracketed code and free text. Any missing element or empty code throws with
        /// the whole response in the message.
        /// </summary>
        private void InterpreteEbicsResponse(string responseXml, out string headerReturnCode,
            out string reportTextCode, out string reportTextText, out string bodyReturnCode)
        {
            var ebicsXmlns = EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion);
            XDocument doc = XDocument.Parse(responseXml);

            XNamespace s = ebicsXmlns;
            // With an empty namespace, elements are matched by local name without a namespace;
            // otherwise by name in the EBICS namespace.
            var elements1 = string.IsNullOrEmpty(ebicsXmlns)
                ? doc.Descendants("header")
                : doc.Descendants(s + "header");
            var xElements = elements1 as XElement[] ?? elements1.ToArray();
            // Exactly one header element is required; zero or several header elements both throw.
            if (xElements == null || (xElements.Count() != 1))
                throw new Exception(StringResource.DieAntwortDesEbicsServersKannNichtInterpretiert + " ('header')" +
                                    "\r\n" + StringResource.Antwort + ":\r\n" + responseXml);

            headerReturnCode = XmlUtil.GetFirstOrDefaultValue(xElements[0], "ReturnCode", ebicsXmlns);
            if (string.IsNullOrEmpty(headerReturnCode))
                throw new Exception(StringResource.DieAntwortDesEbicsServersKannNichtInterpretiert + " ('header/ReturnCode')" +
                                    "\r\n" + StringResource.Antwort + ":\r\n" + responseXml);

            var reportText = XmlUtil.GetFirstOrDefaultValue(xElements[0], "ReportText", ebicsXmlns);
            if (string.IsNullOrEmpty(reportText))
                throw new Exception(StringResource.DieAntwortDesEbicsServersKannNichtInterpretiert +
                                    " ('ReportText')" + "\r\n" + StringResource.Antwort + ":\r\n" + responseXml);

            // "[EBICS_OK] ..."
            var pos = reportText.IndexOf(@"]");
            reportTextCode = pos > 0 ? reportText.Substring(0, pos + 1) : reportText;
            reportTextText = pos > 0 ? reportText.Substring(pos + 1).Trim() : string.Empty;

            var elements2 = string.IsNullOrEmpty(ebicsXmlns)
                ? doc.Descendants("body")
                : doc.Descendants(s + "body");
            // The same single-element rule applies to the body; its ReturnCode is the business
            // result, separate from the header's.
            xElements = elements2 as XElement[] ?? elements2.ToArray();
            if (xElements == null || (xElements.Count() != 1))
                throw new Exception(StringResource.DieAntwortDesEbicsServersKannNichtInterpretiert + " ('body')" +
                                    "\r\n" + StringResource.Antwort + ":\r\n" + responseXml);

            bodyReturnCode = XmlUtil.GetFirstOrDefaultValue(xElements[0], "ReturnCode", ebicsXmlns);
            if (string.IsNullOrEmpty(bodyReturnCode))
                throw new Exception(StringResource.DieAntwortDesEbicsServersKannNichtInterpretiert + " ('body/ReturnCode')" +
                                    "\r\n" + StringResource.Antwort + ":\r\n" + responseXml);
        }

        /// <summary>
        /// Creates the key letter only when the contract has no letter file id yet, so repeated
        /// calls do not produce duplicates once one letter was saved.
        /// </summary>
        internal async Task CheckKeyLetter(ClientConfiguration config)
        {
            if (_contract.KeyLetterFileId == Guid.Empty)
                await SaveMyInitLetter(config);
        }

        /// <summary>
        /// Maps a six-digit body return code to a German explanation. Codes not listed give "RC: "
        /// followed by the code, for example "RC: 091999". GenericDownload uses the result as the
        /// error text of a failed or empty download.
        /// </summary>
        private string GetEbicsErrorText(string bodyRc)
        {
            var reportTextText = string.Empty;
            switch (bodyRc)
            {
                case "000000":
                    reportTextText = "EBICS_OK: Bei der Verarbeitung des EBICS-Requests sind keine fachlichen Fehler aufgetreten.";
                    break;
                case "011301":
                    reportTextText = "EBICS_NO_ONLINE_CHECKS: Die optionale Vorabprüfung wird vom Banksystem nicht unterstützt.";
                    break;
                case "091001":
                    reportTextText = "EBICS_DOWNLOAD_SIGNED_ONLY: Das Banksystem unterstützt für den vorliegenden Auftrag nur bankfachlich signierte Download-Auftragsdaten. Abholdaten mit Auftragsattribut „OZHNN“ anfordern.";
                    break;
                case "091002":
                    reportTextText = "EBICS_DOWNLOAD_UNSIGNED_ONLY: Das Banksystem unterstützt für den vorliegenden Auftrag nur unsignierte Download-Auftragsdaten. Abholdaten mit Auftragsattribut „DZHNN“ senden.";
                    break;
                case "090003":
                    reportTextText = "EBICS_AUTHORISATION_ORDER_TYPE_FAILED: Der Teilnehmer ist nicht zur Einreichung des Auftrags mit der gewählten Auftragsart befugt.";
                    break;
                case "090004":
                    reportTextText = "EBICS_INVALID_ORDER_DATA_FORMAT: Die übergebenen Auftragsdaten entsprechen nicht dem festgelegten Format.";
                    break;
                case "090005":
                    reportTextText = "EBICS_NO_DOWNLOAD_DATA_AVAILABLE: Für die gewählte Download-Auftragsart sind derzeit keine Daten verfügbar. Mit HAA (falls unterstützt) abfragen, für welche Auftragsarten Daten zum Download bereit stehen.";
                    break;
                case "090006":
                    reportTextText = "EBICS_UNSUPPORTED_REQUEST_FOR_ORDER_INSTANCE: Das Banksystem unterstützt für den konkreten Geschäftsvorfall des Auftrags die gewählte Auftragsanfrage nicht. HVT: Attribut @completeOrderData=\"true\" setzen, um statt der Auftragsdetails die komplette Auftragsdatei zu erhalten.";
                    break;
                case "091105":
                    reportTextText = "EBICS_RECOVERY_NOT_SUPPORTED: Das Banksystem unterstützt Recovery nicht.";
                    break;
                case "091111":
                    reportTextText = "EBICS_INVALID_SIGNATURE_FILE_FORMAT: Die übergebenen EU-Dateien entsprechen nicht dem festgelegten Format. EU Datei kann syntaktisch nicht geparst werden. (keine bankfachliche Prüfung!)";
                    break;
                case "091114":
                    reportTextText = "EBICS_ORDERID_UNKNOWN: Die übergebene Auftragsnummer ist unbekannt. HVE, HVS, HVD, HVT mit unbekannter Kombination PartnerID (=KundenID) / OrderType / OrderID.";
                    break;
                case "091115":
                    reportTextText = "EBICS_ ORDERID_ALREADY_EXISTS: Die übergebene Auftragsnummer ist bereits v handen Für den Kunden wurde bereits ein Auftrag mit derselben Auftragsnummer eingereicht (Doppeleinreichung).";
                    break;
                case "091116":
                    reportTextText = "EBICS_PROCESSING_ERROR: Bei der Verarbeitung des EBICS-Requests sind sonstige fachliche Fehler aufgetreten. Die Nachricht war korrekt, konnte aber aufgrund eines sonstigen fachlicher Fehlers nicht verarbeitet werden.";
                    break;
                case "091201":
                    reportTextText = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_SIGNATURE: Die Algorithmenversion des bankfachlichen Signaturschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten INI, HCS und PUB) INI: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen PUB/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091202":
                    reportTextText = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_AUTHENTICATION: Die Algorithmenversion des Authentifikationsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). HIA, HSA: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen HCA/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091203":
                    reportTextText = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_ENCRYPTION: Die Algorithmenversion des Verschlüsselungsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Dieser Fehler wird insbesondere ausgegeben, wenn die ab Schema-Version H003 ungültige Verfahrenskennung E001 verwendet wird. HIA, HSA: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen HCA/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091204":
                    reportTextText = "EBICS_KEYMGMT_KEYLENGTH_ERROR_SIGNATURE: Die Schlüssellänge des bankfachlichen Signaturschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten INI und PUB bzw. HCS). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091205":
                    reportTextText = "EBICS_KEYMGMT_KEYLENGTH_ERROR_AUTHENTICATION: Die Schlüssellänge des Authentifikationsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091206":
                    reportTextText = "EBICS_KEYMGMT_KEYLENGTH_ERROR_ENCRYPTION: Die Schlüssellänge des Verschlüsselungsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091207":
                    reportTextText = "EBICS_KEYMGMT_NO_X509_SUPPORT: Das Banksystem unterstützt nicht die Auswertung von X.509-Daten (Auftragsarten INI, HIA, HSA, PUB, HCA, HCS). Schlüssel in XML-Struktur vom Typ ebics:» PubKeyValueType einbetten.";
                    break;
                case "091208":
                    reportTextText = "EBICS_X509_CERTIFICATE_EXPIRED: Das Zertifikat ist abgelaufen und daher ungültig. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert.";
                    break;
                case "091209":
                    reportTextText = "EBICS_X509_CERTIFICATE_NOT_VALID_YET: Das Zertifikat ist noch nicht gültig, da das Gültig-ab-Datum noch nicht erreicht ist.. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert..";
                    break;
                case "091210":
                    reportTextText = "EBICS_X509_WRONG_KEY_USAGE: Bei der Zertifikatsprüfung wurde festgestellt, dass das Zertifikat nicht für den aktuellen Einsatzzweck ausgegeben wurde (ist nur bei Auftragsarten des Schlüsselmanagements möglich). ’Key Usage’ ist ein optionales Erweiterungsfeld von X.509-Zertifikaten der Version 3. Wenn dieses Feld nicht belegt ist, wird dieser Returncode ausgegeben. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert. Hinweis: Es wird kein Returncode ausgegeben, wenn die Liste 'Key Usage’ über den korrekten Einsatzzweck hinaus Werte enthält..";
                    break;
                case "091211":
                    reportTextText = "EBICS_X509_WRONG_ALGORITHM: Bei der Prüfung des Zertifikatsalgorithmus (Signaturalgorithmus) wurde festgestellt, dass das Zertifikat nicht für den aktuellen Einsatzzweck ausgegeben wurde (ist nur bei Auftragsarten des Schlüsselmanagements möglich). Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert.";
                    break;
                case "091212":
                    reportTextText = "EBICS_X509_INVALID_THUMBPRINT: Reserviert für die nächste Version.";
                    break;
                case "091213":
                    reportTextText = "EBICS_X509_CTL_INVALID: Bei der Zertifikatsprüfung wurde festgestellt, dass die Certificate Trust List (CTL) nicht gültig ist, da sie beispielsweise abgelaufen ist. Der Fehler kann nicht vorkommen, wenn selbstsignierte Zertifikate verwendet werden. Die Ablehnung des Requests ist verpflichtend, wenn Zertifikate einer Zertifizierungsinstanz (CA) verwendet werden.";
                    break;
                case "091214":
                    reportTextText = "EBICS_X509_UNKNOWN_CERTIFICATE_AUTHORITY: Die Zertifikatskette kann wegen einer unbekannten Zertifizierungsinstanz (Certificate Authority (CA)) nicht verifiziert werden. Bei Auftragsart INI, PUB oder HCS sowie der Unterstützung von X509v3 gilt: Der Request ist abzuweisen, wenn die Unterschriftsklasse nicht “T” ist. Bei Auftragsart FUL sowie der Unterstützung von X509v3: Der Request ist bei den Auftragsattributen “OZHNN” abzuweisen.";
                    break;
                case "091215":
                    reportTextText = "EBICS_X509_INVALID_POLICY: Reserviert für die nächste Version. Der Fehler kann nicht vorkommen, wenn selbstsignierte Zertifikate verwendet werden. Die Ablehnung des Requests ist verpflichtend, wenn Zertifikate einer Zertifizierungsinstanz (CA) verwendet werden.";
                    break;
                case "091216":
                    reportTextText = "EBICS_X509_INVALID_BASIC_CONSTRAINTS: Reserviert für die nächste Version.";
                    break;
                case "091217":
                    reportTextText = "EBICS_ONLY_X509_SUPPORT: Im Falle von Zertifikaten unterstützt das Banksystem ausschließlich die Auswertung von X509-Daten. Die Nachricht bezieht sich auf die EBICS-Server- Implementierung.";
                    break;
                case "091218":
                    reportTextText = "EBICS_KEYMGMT_DUPLICATE_KEY: Während eines Requests des Schlüsselmamagements wurde festgestellt, dass der Schlüssel oder das Zertifikat (die Authentifikation oder die Verschlüsselung betreffend) gleich dem Schlüssel/Zertifikat für die EU ist (INI, HIA, PUB, HCS,..) Der Request ist abzuweisen und ein anderer Schlüssel /Zertifikat zu verwenden.";
                    break;
                case "091301":
                    reportTextText = "EBICS_SIGNATURE_VERIFICATION_FAILED: Die Verifikation einer EU ist fehlgeschlagen. Bei asynchron durchgeführten Aufträgen kann der Fehler während der Vorabprüfung auftreten. korrekte bankfachliche Signatur erzeugen und Transaktion neu generieren.";
                    break;
                case "091302":
                    reportTextText = "EBICS_ACCOUNT_AUTHORISATION_FAILED: Die Vorabprüfung der Kontoberechtigung ist fehlgeschlagen.";
                    break;
                case "091303":
                    reportTextText = "EBICS_AMOUNT_CHECK_FAILED: Die Vorabprüfung des Kontobetragslimits ist fehlgeschlagen.";
                    break;
                case "091304":
                    reportTextText = "EBICS_SIGNER_UNKNOWN: Ein Unterzeichner des vorliegenden Auftrags ist kein gültiger Teilnehmer.";
                    break;
                case "091305":
                    reportTextText = "EBICS_INVALID_SIGNER_STATE: Der Zustand eines Unterzeichners des vorliegenden Auftrags ist nicht zulässig.";
                    break;
                case "091306":
                    reportTextText = "EBICS_DUPLICATE_SIGNATURE: Der Unterzeichner hat den vorliegenden Auftrag bereits unterschrieben.";
                    break;
                default:
                    reportTextText = "RC: " + bodyRc;
                    break;
            }

            return reportTextText;
        }

        /// <summary>
        /// Overload for callers that never force the Waiting state.
        /// </summary>
        private async Task SaveJobResult(int jobRc, string jobRcText, LogType logType)
        {
            await SaveJobResult(jobRc, jobRcText, false, logType);
        }

        /// <summary>
        /// Records a job result on the item and saves it. setDoneNoAck forces Waiting. Otherwise,
        /// an undecided New or Running state becomes Succeeded for jobRc 1 and Failed for any other
        /// code, and a state already set stays. The finish time is always refreshed.
        /// </summary>
        private async Task SaveJobResult(int jobRc, string jobRcText, bool setDoneNoAck, LogType logType)
        {
            BatchLogItemDto.FinishedAt = DateTime.Now;
            if (setDoneNoAck)
            {
                BatchLogItemDto.State = ItemExecStateDTO.Waiting;
            }
            else if (BatchLogItemDto.State == ItemExecStateDTO.Running || BatchLogItemDto.State == ItemExecStateDTO.New)
            {
                BatchLogItemDto.State = jobRc == 1 ? ItemExecStateDTO.Succeeded : ItemExecStateDTO.Failed;
            }

            // A detail text shorter than 15 characters after trimming, such as "OK", is replaced
            // by the job result text; longer texts already written are kept.
            if (BatchLogItemDto.DetailInfo.Trim().Length < 15)
            {
                BatchLogItemDto.DetailInfo = GetDetailInfo(jobRc, jobRcText, null, logType);
            }

            await ValnerelIntraService.SaveBatchLogItem(BatchLogItemDto);
        }

        #region GenericUploadAndDownload

        /// <summary>
        /// Downloads one order type as a segmented EBICS transaction. It sends the initialisation,
        /// then transfer requests until the last segment arrives, then a receipt. paramSuccess and
        /// paramNodata are the starting values of the result. isPrimayJob decides whether outcomes
        /// are saved on the item or only reported in SecondJobRc and SecondJobErrMsg.
        /// </summary>
        protected virtual async Task<GenericDownloadRc> GenericDownload(
            DataType dataType, bool paramSuccess, bool paramNodata, bool isPrimayJob)
        {
            var rc = new GenericDownloadRc
            {
                Ack = null,
                Nodata = paramNodata,
                DataLen = 0,
                ErrMsg = string.Empty,
                SecondJobErrMsg = string.Empty,
                SecondJobRc = 0,
                Success = paramSuccess
            };

            // -1 marks that no secondary result was set; paths that finish as a secondary job
            // overwrite both values.
            rc.SecondJobRc = -1; // Disable if results nothing.
            rc.SecondJobErrMsg = "No second error message defined.";

            var ebicsXmlns = EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion);

            // Interne Eingrenzung
            var orderType = string.Empty;
            // Maps the internal data type to an EBICS order type. An unmapped type returns at once
            // with Success false and Nodata true, saved on the item only when this is the primary
            // job.
            switch (dataType)
            {
                case DataType.MT940:
                    orderType = "STA";
                    break;
                case DataType.Esr:
                    orderType = "ZB6";
                    break;
                case DataType.Devisen:
                    orderType = "DKI";
                    break;
                case DataType.FT63:
                    // Versuch nach Pflichtenheft BRIRITOR. Kein Datensatz vorhanden?
                    orderType = "ZD1";
                    break;
                case DataType.Hac:
                    orderType = "HAC";
                    break;
                case DataType.DtaOhneUnterschrift:
                    orderType = "ZN1";
                    break;
                case DataType.Dta:
                    orderType = "ZN2";
                    break;
                case DataType.MT101:
                    orderType = "ZN5";
                    break;
                case DataType.LsvPlus:
                    orderType = "ZN7";
                    break;
                default:
                    rc.Success = false;
                    rc.Nodata = true;
                    rc.ErrMsg = string.Format("Unknown 'dataType': {0}", dataType.ToString());
                    if (isPrimayJob)
                    {
                        await SaveJobResult(9, rc.ErrMsg, LogType.LogByBatchLogId);
                    }
                    else
                    {
                        rc.SecondJobRc = 9;
                        rc.SecondJobErrMsg = rc.ErrMsg;
                    }
                    await ValnerelLogger.InfoTask(LogType, rc.ErrMsg);
                    return rc;
            }

            // Only the order types zz1, zz2, zz3 and zc1 (compared in lower case) select
            // ISO-8859-1 for the parser; every other order type uses the default encoding.
            var encoding = ResponseTypeDwnldInitialisationData.ExpectedEncoding.defaultEncoding;
            switch (orderType.ToLower())
            {
                case "zz1":
                case "zz2":
                case "zz3":
                case "zc1":
                    encoding = ResponseTypeDwnldInitialisationData.ExpectedEncoding.Iso8859dash1;
                    break;
                default:
                    encoding = ResponseTypeDwnldInitialisationData.ExpectedEncoding.defaultEncoding;
                    break;
            }

            // Logische Eingrenzung
            try
            {
                // Beinhaltet auch die geladenen Daten
                var config = new ClientConfiguration(this);
                var uri = new Uri(_contract.Url);
                _bic = _contract.Contract.BankId;
                _name = _contract.Contract.BankName;
                _ort = _contract.Contract.BankOrt;
                _protocol = uri.Scheme;
                _port = uri.Port;
                _dns = uri.Host;
                _path = uri.PathAndQuery;
                _hostId = _contract.HostId;
                _partnerId = _contract.PartnerId;
                _userId = _contract.UserId;
                _initState = 99;
                _ebicsVersion = "H003";
                _useCertsAsKeys = false;
                _bankKeysAccepted = _contract.InitState == EbicsInitStateDTO.BankKeysAccepted;

                await config.LoadConfigData(_bic, _name, _ort, _protocol, _port, _dns, _path, _hostId,
                    _partnerId, _userId, _initState, _ebicsVersion, _useCertsAsKeys, _bankKeysAccepted);

                await ValnerelLogger.InfoTask(LogType, "DwnLd '{0}'\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}",
                    orderType, _protocol, _dns, _path, _port, _hostId, _partnerId, _userId, _bic);

                //Die beigefügten Variablen werden nur beim ersten Durchlauf benötigt. Bei weiteren Transkationen für ein und dieselbe Datei, werden sie für den nachtfolgenden Auftrag weiterverwendet.
                ICryptoService cryptoService = null;

                ResponseTypeDwnldInitialisationData responseParser = null;

                // Zero means no segment has been received yet; the bank key digests below are only
                // added while it is zero.
                int segmentNumber = 0;

                //Aufbau der einzelnen XDatenModelle im EbicsOrder-Bereich:
                var reqList
                    = new ReqInitialisationData(ValnerelLogManager, LogType, _specificPlatform, _hostId, _partnerId,
                        _userId, orderType, config, _ebicsVersion);

                // The first request is the initialisation request; later iterations replace
                // requestData with transfer requests for the next segment.
                var requestData = await reqList.CreateXml();

                string transactionId;
                string responseText;
                string responseXml = null;
                int msgCount = 0;

                const string xmlVersionHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                string xmlWithTag;

                do
                {
                    // Counts messages for archive names: the first exchange is stored as
                    // Req00001.xml and Res00001.xml.
                    msgCount++;

                    // Komplette Anfrage loggen
                    await ValnerelLogger.InfoTask(LogType, "Request message: '{0}'", requestData);

                    // Bank key digests go only into the initialisation request, never into
                    // transfer requests, and never into HEV.
                    if (orderType != "HEV" && segmentNumber == 0)
                        reqList.AddBankPubKeyDigests(ref requestData);

                    cryptoService = _specificPlatform.CryptoManager.GetCryptoService();

                    // Every request except HEV is signed with the authentication keys before
                    // posting; signing replaces requestData.
                    if (orderType != "HEV")
                        cryptoService.SignXmlWithMultipleFragments(false, EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion),
                            config.KeysHiaAuth.RsaKeys, requestData, out requestData);

                    await ValnerelLogger.InfoTask(LogType, "Request: '{0}'", requestData);

                    var requestCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                    requestCheck.AnalyseMessage(ebicsXmlns);
                    requestCheck.DisplayDebugResult(string.Format("Validation Result: Generic Download Message '{0}' to send.",
                            orderType));

                    xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                    AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), string.Format("Req{0}.xml", msgCount.ToString("00000")), "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                    // Anfrage an Bank senden
                    _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out responseXml);

                    AddFile2BatchLogItem(responseXml, string.Format("Res{0}.xml", msgCount.ToString("00000")), "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                    var responseCheck = _specificPlatform.GetXEbicsTestManager(responseXml);
                    responseCheck.AnalyseMessage(ebicsXmlns);
                    responseCheck.DisplayDebugResult(string.Format("Validation Result: Response on Generic Download Message '{0}.", orderType));

                    await ValnerelLogger.InfoTask(LogType, "Response: '{0}'", responseXml);

                    // HEV ends after the first exchange without parsing, and the result keeps its
                    // starting Success and Nodata values.
                    if (orderType == "HEV")
                    {
                        rc.ErrMsg = string.Empty;
                        return rc;
                    }

                    // The parser is created once and then only reloaded with each new response, so
                    // state from the first response stays available to later segments.
                    if (responseParser == null)
                        responseParser = new ResponseTypeDwnldInitialisationData(_specificPlatform, responseXml,
                            config, _hostId, _ebicsVersion);
                    else
                        responseParser.LoadResponseXml(responseXml);

                    responseParser.ParseResponse(encoding);

                    // Verarbeiten
                    if (string.IsNullOrEmpty(responseParser.SignProofString))
                    {
                        await ValnerelLogger.InfoTask(LogType, "Signature: OK");
                    }
                    else
                    {
                        await ValnerelLogger.InfoTask(LogType, "Signed Fragment: '{0}'", responseParser.SignProofString);
                    }

                    // Check response
                    var response = await DisplayResponseDetail(orderType, responseParser);
                    responseText = response.ReturnString;
                    transactionId = response.TransactionId;
                    int dataSize = response.Datasize;
                    segmentNumber = response.SegmentNumber;
                    var lastSegment = response.IsLastSegment;

                    rc.DataLen = dataSize;

                    if (response.Ack != null)
                        rc.Ack = response.Ack;

                    // Stops on the last segment, on a non-zero body code or on a missing
                    // transaction id. Example with three segments: responses 1 and 2 lead to
                    // transfer requests for segments 2 and 3, and response 3 ends the loop.
                    if ((lastSegment || (Convert.ToInt32(responseText) != 0) || string.IsNullOrEmpty(transactionId)))
                    {
                        break;
                    }
                    else
                    {
                        requestData = await reqList.CreateTransferXML(transactionId, (segmentNumber + 1),
                        response.NumSegments);
                    }
                } while (true);

                // A non-zero code or missing transaction id ends the download before any receipt
                // is sent. Convert.ToInt32 throws on an empty code, which the catch below turns
                // into a failed result.
                if ((Convert.ToInt32(responseText) != 0) || string.IsNullOrEmpty(transactionId))
                {
                    // Only "090005", which GetEbicsErrorText lists as no download data available,
                    // counts as success here; Nodata is true in every case of this branch.
                    rc.Success = responseText == "090005";
                    rc.Nodata = true;
                    rc.ErrMsg = GetEbicsErrorText(responseText);
                    if (isPrimayJob)
                    {
                        await SaveJobResult(rc.Success ? 1 : 9, rc.ErrMsg, LogType.LogByBatchLogId);
                    }
                    else
                    {
                        rc.SecondJobRc = rc.Success ? 1 : 9;
                        rc.SecondJobErrMsg = rc.ErrMsg;
                    }
                    await ValnerelLogger.InfoTask(LogType, rc.ErrMsg);

                    return rc;
                }

                // The receipt for the transaction id is built, signed and posted like any other
                // request.
                requestData = await new ReqConfirmationData(ValnerelLogManager, LogType, _specificPlatform, _hostId,
                    transactionId, config, _ebicsVersion).CreateXml();

                // Anfrage signieren
                cryptoService = _specificPlatform.CryptoManager.GetCryptoService();
                cryptoService.SignXmlWithMultipleFragments(false, EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion), config.KeysHiaAuth.RsaKeys,
                    requestData, out requestData);

                var confirmCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                confirmCheck.AnalyseMessage(ebicsXmlns);
                confirmCheck.DisplayDebugResult(string.Format("Validation Result: Generic Download Confirm Message on '{0}' to send.", orderType));

                xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                // The counter is incremented before formatting. After three segments the receipt
                // is archived as Req00004.xml and its response as Res00004.xml.
                AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), string.Format("Req{0}.xml", (++msgCount).ToString("00000")), "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                // Anfrage an Bank senden
                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out responseXml);

                AddFile2BatchLogItem(responseXml, string.Format("Res{0}.xml", msgCount.ToString("00000")), "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                var confirmResponseCheck = _specificPlatform.GetXEbicsTestManager(responseXml);
                confirmResponseCheck.AnalyseMessage(ebicsXmlns);
                confirmResponseCheck.DisplayDebugResult(string.Format("Validation Result: Response on Generic Confirm Download Message on '{0}.", orderType));

                // Success is set once the receipt was posted; the receipt response is only
                // archived, validated and displayed above.
                rc.Success = true;
                rc.Nodata = false;

                if (isPrimayJob)
                {
                    await SaveJobResult(1, "000000 (EBICS_OK)", LogType.LogByBatchLogId);
                }
                else
                {
                    rc.SecondJobRc = 1;
                    rc.SecondJobErrMsg = "000000 (EBICS_OK)";
                }
                await ValnerelLogger.InfoTask(LogType, "Daten erfolgreich abgeholt und über 'transactionId' betätigt.");

                return rc;

            }
            catch (Exception ex)
            {
                rc.Success = false;
                rc.Nodata = true;
                rc.ErrMsg = string.Format("Error: {0}", ex.ToString());
            }

            // Runs only after an exception, and saves Failed on the item even when this is not the
            // primary job.
            await SaveJobResult(9, rc.ErrMsg, LogType.LogByBatchLogId);
            await ValnerelLogger.InfoTask(LogType, rc.ErrMsg);

            return rc;
        }

        /// <summary>
        /// Uploads one file as a two-step EBICS transaction. It signs the file with the INI keys,
        /// sends the initialisation with the order data signature, then sends the file in one
        /// transfer segment under the returned transaction id. A missing file, unknown type or
        /// error response saves Failed on the item. Success saves Succeeded, except for bank id
        /// "230".
        /// </summary>
        private async Task<GenericUploadRc> GenericUpload(DataType dataType, string uploadFile)
        {
            var rc = new GenericUploadRc
            {
                Success = false,
                ErrMsg = string.Empty
            };

            var ebicsXmlns = EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion);
            var orderType = string.Empty;

            // The file check comes before the type mapping, so a missing file is reported as such
            // even for an unsupported data type.
            if (!await _specificPlatform.FileManager.Exists(uploadFile))
            {
                rc.Success = false;
                rc.ErrMsg = string.Format("Cannot find file '{0}'.", uploadFile);
                await SaveJobResult(9, rc.ErrMsg, LogType);
                return rc;
            }

            // Interne Eingrenzung
            switch (dataType)
            {
                // Maps the data type to the EBICS upload order type. This switch is outside the
                // try block, so the MT100 exception reaches ExecuteBatchLogItem's catch instead of
                // being caught here.
                case DataType.DtaOhneUnterschrift:
                    orderType = "XKC";
                    break;
                case DataType.Dta:
                    orderType = "XKD";
                    break;
                case DataType.MT100:
                    throw new Exception("MT100 is not a supported format.");
                case DataType.MT101:
                    orderType = "RFT";
                    break;
                case DataType.LsvPlus:
                    orderType = "XL1";
                    break;
                case DataType.Pain001:
                    orderType = "XE2";
                    break;
                case DataType.Pain008:
                    orderType = "XE3";
                    break;
                case DataType.DtAusIzv:
                    orderType = "IZV";
                    break;
                case DataType.DtAusDte:
                    orderType = "DTE";
                    break;
                case DataType.DtAusIzg:
                    orderType = "IZG";
                    break;
                case DataType.DtAusIzl:
                    orderType = "IZL";
                    break;
                case DataType.DtAusEcs:
                    orderType = "ECS";
                    break;
                case DataType.DtAusPoz:
                    orderType = "POZ";
                    break;
                case DataType.DtAusDtv:
                    orderType = "DTV";
                    break;
                default:
                    rc.Success = false;
                    rc.ErrMsg = string.Format("Unknown 'dataType': {0}", dataType.ToString());
                    await SaveJobResult(9, rc.ErrMsg, LogType);
                    return rc;
            }

            ExceptionDispatchInfo capturedException = null;

            // Logische Eingrenzung
            try
            {
                // Beinhaltet auch die geladenen Daten
                var config = new ClientConfiguration(this);
                var uri = new Uri(_contract.Url);
                _bic = _contract.Contract.BankId;
                _name = _contract.Contract.BankName;
                _ort = _contract.Contract.BankOrt;
                _protocol = uri.Scheme;
                _port = uri.Port;
                _dns = uri.Host;
                _path = uri.PathAndQuery;
                _hostId = _contract.HostId;
                _partnerId = _contract.PartnerId;
                _userId = _contract.UserId;
                _initState = 99;
                _ebicsVersion = "H003";
                _useCertsAsKeys = false;
                _bankKeysAccepted = _contract.InitState == EbicsInitStateDTO.BankKeysAccepted;

                // The configuration is loaded with the connection fields refreshed just above,
                // including the bank-keys-accepted flag taken from the contract.
                await config.LoadConfigData(_bic, _name, _ort, _protocol, _port, _dns, _path, _hostId,
                    _partnerId, _userId, _initState, _ebicsVersion, _useCertsAsKeys, _bankKeysAccepted);

                await ValnerelLogger.InfoTask(LogType, "UpLd '{0}'\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}",
                    orderType, _protocol, _dns, _path, _port, _hostId, _partnerId, _userId, _bic);

                string response = string.Empty;
                string responseText;
                var cryptoService = _specificPlatform.CryptoManager.GetCryptoService();
                // The order data signature document is built from the upload file with the INI
                // signing keys, separate from the authentication signature added to each request.
                var signDataDocument = cryptoService.GetFileSignatureDataDoc(
                    uploadFile, _partnerId, _userId, config.KeysIni.RsaKeys);

                var reqList
                    = new ReqInitialisationData(ValnerelLogger, LogType, _specificPlatform, _hostId, _partnerId, _userId,
                        orderType, config, _ebicsVersion);
                reqList.LoadUploadData(uploadFile, signDataDocument);
                var requestData = await reqList.CreateXml();

                // The digests are added and the transaction key is read before the request is
                // signed. The same key is passed to the transfer request below, which needs the
                // key of this initialisation.
                reqList.AddBankPubKeyDigests(ref requestData);
                var cipher = reqList.GetTransactionKey();
                cryptoService.SignXmlWithMultipleFragments(false, EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion),
                   config.KeysHiaAuth.RsaKeys, requestData, out requestData);

                await ValnerelLogger.InfoTask(LogType, string.Format("Request message: '{0}'", requestData));
                var requestCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                requestCheck.AnalyseMessage(ebicsXmlns);
                requestCheck.DisplayDebugResult(string.Format("Validation Result: Generic Upload Message '{0}' to send.", orderType));

                const string xmlVersionHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                var xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                int msgCount = 1;
                AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), string.Format("Req{0}.xml", msgCount.ToString("00000")), "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out response);

                AddFile2BatchLogItem(response, string.Format("Res{0}.xml", msgCount.ToString("00000")), "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                var responseCheck = _specificPlatform.GetXEbicsTestManager(response);
                responseCheck.AnalyseMessage(ebicsXmlns);
                responseCheck.DisplayDebugResult(string.Format("Validation Result: Response on Generic Upload Message '{0}.", orderType));

                var responseParser = new ResponseTypeUpldInitialisationData(
                    _specificPlatform, response, config, _hostId, _ebicsVersion);
                responseParser.ParseResponse();

                // Verarbeiten
                if (string.IsNullOrEmpty(responseParser.SignProofString))
                {
                    await ValnerelLogger.InfoTask(LogType, "Signature: OK");
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType, string.Format("Signed Fragment: '{0}'", responseParser.SignProofString));
                }

                int dataSize;
                // The out value called responseText is the transaction id from the response.
                // returnCode is the body return code and only appears in the error message.
                var returnCode = DisplayResponseDetail(out responseText, out dataSize, responseParser);
                // An empty transaction id is treated as failure, whatever the body return code is.
                if (string.IsNullOrEmpty(responseText))
                {
                    rc.Success = false;
                    rc.ErrMsg = string.Format("Upload error: {0} {1} (Header rc: {2})", returnCode, responseParser.GetHeaderReportText(), responseParser.GetHeaderRc());
                    await SaveJobResult(9, rc.ErrMsg, ValnerelLogType);
                    return rc;
                }

                // A new builder loads the file with the transaction id, the transaction key and
                // segment number 1, so the whole file goes in a single transfer segment.
                reqList = new ReqInitialisationData(ValnerelLogger, LogType, _specificPlatform, _hostId, _partnerId, _userId, orderType, config, _ebicsVersion);
                reqList.LoadUploadData(uploadFile, responseText, cipher, 1);
                requestData = await reqList.CreateXml();

                cryptoService = _specificPlatform.CryptoManager.GetCryptoService();
                cryptoService.SignXmlWithMultipleFragments(false, EbicsNameSpaces.GetEbicsXmlns(_ebicsVersion), config.KeysHiaAuth.RsaKeys, requestData, out requestData);

                var transferCheck = _specificPlatform.GetXEbicsTestManager(requestData);
                transferCheck.AnalyseMessage(ebicsXmlns);
                transferCheck.DisplayDebugResult(string.Format("Validation Result: Request Transfer Message Tr.ID'{0}.", responseText));

                xmlWithTag = xmlVersionHeader + string.Format("<!--{0}-->\r\n<!--{1}-->\r\n", uri.AbsoluteUri, DateTime.Now);
                AddFile2BatchLogItem(requestData.Replace(xmlVersionHeader, xmlWithTag), string.Format("Req{0}.xml", (++msgCount).ToString("00000")), "Ebi.001", FilePurposeDTO.EbicsTransferFileUpload);

                _specificPlatform.HttpWebRequest.Post(_protocol, _dns, _port, _path, requestData, out response);

                AddFile2BatchLogItem(response, string.Format("Res{0}.xml", msgCount.ToString("00000")), "Ebi.002", FilePurposeDTO.EbicsTransferFileUpload);

                var transferResponseCheck = _specificPlatform.GetXEbicsTestManager(response);
                transferResponseCheck.AnalyseMessage(ebicsXmlns);
                transferResponseCheck.DisplayDebugResult(string.Format("Validation Result: Response Transfer Message Tr.ID'{0}.", responseText));

                responseParser = new ResponseTypeUpldInitialisationData(
                    _specificPlatform, response, config, _hostId, _ebicsVersion);
                responseParser.ParseResponse();

                // Verarbeiten
                if (string.IsNullOrEmpty(responseParser.SignProofString))
                {
                    await ValnerelLogger.InfoTask(LogType, "Signature: OK");
                }
                else
                {
                    await ValnerelLogger.InfoTask(LogType, string.Format("Signed Fragment: '{0}'", responseParser.SignProofString));
                }

                // The transfer response is judged the same way: an empty transaction id means
                // failure.
                returnCode = DisplayResponseDetail(out responseText, out dataSize, responseParser);
                if (string.IsNullOrEmpty(responseText))
                {
                    rc.Success = false;
                    rc.ErrMsg = string.Format("Upload error: {0} {1} (Header rc: {2})", returnCode, responseParser.GetHeaderReportText(), responseParser.GetHeaderRc());
                    await SaveJobResult(9, rc.ErrMsg, ValnerelLogType);
                    return rc;
                }

                // Success is reported to ExecuteBatchLogItem through rc whether or not a result
                // was saved on the item.
                rc.Success = true;

                // For bank "230" no result is saved here, so the item stays Running for the
                // acknowledgement polling in ExecuteBatchLogItem.
                if (!(_contract.Contract.BankId == "230")) // Statisch anderer Pfad und Dateiname bei BRIRITOR
                    await SaveJobResult(1, "000000 (EBICS_OK)", ValnerelLogType);

                await ValnerelLogger.InfoTask(LogType, "Datei erfolgreich übermittelt und über 'transactionId' betätigt.");
                return rc;
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                rc.Success = false;
                rc.ErrMsg = string.Format("Error: {0}", ex.ToString());
            }

            // Only the catch block sets capturedException, so Failed is saved exactly when an
            // exception occurred in the try block.
            if (capturedException != null && capturedException.SourceException != null)
            {
                await SaveJobResult(9, rc.ErrMsg, ValnerelLogType);
            }

            return rc;
        }

        #endregion

        #region DisplayResponseDetail

        /// <summary>
        /// Reads the details of one download response and checks them. On the last segment it
        /// stores the order data as a file attached to the item. Its ReturnString is the body
        /// return code; a non-zero header code throws instead. For bank "230" DTA and LSV+ items it
        /// also parses the data as an acknowledgement into rc.Ack.
        /// </summary>
        private async Task<DisplayRespDetRc> DisplayResponseDetail(string orderType, ResponseTypeDwnldInitialisationData responseParser)
        {
            var rc = new DisplayRespDetRc
            {
                TransactionId = string.Empty,
                Datasize = 0,
                SegmentNumber = 0,
                NumSegments = 0,
                IsLastSegment = false,
                ReturnString = string.Empty,
                Ack = null
            };

            string headerReturnCode;
            string reportText;
            string bodyReturnCode;
            string transactionPhase;
            string orderData;
            int numSegments;
            string transactionId;
            int segmentNumber;
            bool isLastSegment;
            responseParser.GetResultDetails(out headerReturnCode, out reportText,
                out bodyReturnCode, out transactionId, out transactionPhase,
                out numSegments, out segmentNumber, out isLastSegment, out orderData);

            rc.TransactionId = transactionId;
            rc.SegmentNumber = segmentNumber;
            rc.NumSegments = numSegments;
            rc.IsLastSegment = isLastSegment;

            await ValnerelLogger.InfoTask(LogType, "Response Details:" +
                "\r\n\tHeader RC:{0}" +
                "\r\n\tHeader Report: {1}" +
                "\r\n\tBdy RC: {2}" +
                "\r\n\tTrans-Id: {3}" +
                "\r\n\tTrans-Phase: {4}" +
                "\r\n\tSegments: {5}" +
                "\r\n\tSegm. #: {6}" +
                "\r\n\tLast Segm: {7}" +
                "\r\n\tData Len: {8}",
                headerReturnCode, reportText, bodyReturnCode, rc.TransactionId,
                transactionPhase, numSegments, rc.SegmentNumber,
                rc.IsLastSegment ? "true" : "false", orderData.Length);

            // A missing or non-zero header code throws, which ends the whole download through
            // GenericDownload's catch.
            if (string.IsNullOrEmpty(headerReturnCode) || Convert.ToInt32(headerReturnCode) != 0)
            {
                throw new Exception(string.Format("Error: {1} (Code: {0})", headerReturnCode, reportText));
            }

            // A missing or non-zero body code is returned as is, and no file is written for this
            // response.
            if (string.IsNullOrEmpty(bodyReturnCode) || Convert.ToInt32(bodyReturnCode) != 0)
            {
                rc.ReturnString = bodyReturnCode;
                return rc;
            }

            // Segment 1 must be in the initialisation phase, later segments in the transfer phase,
            // and both counts must be at least 1. These checks only apply when a transaction id is
            // present.
            if (!string.IsNullOrEmpty(rc.TransactionId))
            {
                if ((rc.SegmentNumber == 1) && (transactionPhase.ToLower() != "initialisation"))
                    throw new Exception(string.Format("Invalid <TransactionPhase> value: '{0}'", transactionPhase));
                if ((rc.SegmentNumber > 1) && (transactionPhase.ToLower() != "transfer"))
                    throw new Exception(string.Format("Invalid <TransactionPhase> value: '{0}'", transactionPhase));

                if (rc.NumSegments < 1)
                    throw new Exception(string.Format("Invalid <NumSegments> value: '{0}'", rc.NumSegments));
                if (rc.SegmentNumber < 1)
                    throw new Exception(string.Format("Invalid <SegmentNumber> value: '{0}'", rc.SegmentNumber));
            }

            // A file is written only once, for the last segment, and only when the order data is
            // not empty.
            if (!string.IsNullOrEmpty(rc.TransactionId) && rc.IsLastSegment && !string.IsNullOrEmpty(orderData))
            {

                var fileDefaults = GetJobFilenameDefault(BatchLogItemDto.Type);
                var filename = fileDefaults.FileName;
                // The path is passed to CreateEmptyFile as metadata; the actual target is the path
                // returned by GetFilePath.
                var path = "c:\\recData";
                var extension = fileDefaults.Extension;

                Guid fileId = await ValnerelIntraService.CreateEmptyFile(_contract.Contract.Id,
                    BatchLogItemDto.Id, filename, path, filename, path, extension, FilePurposeDTO.EbicsTransferFileDownload);

                // The new file id is added to the item before the data is written, so it stays
                // attached even if the file is deleted below for being empty.
                BatchLogItemDto.FileIds.Add(fileId);

                string tempFname = await ValnerelIntraService.GetFilePath(fileId);
                if ((orderType == "ZD1") // BRIRITOR Statische Rückgabe mit base64 encoding.
                    && ((_contract.Contract.BankId == "4835") || (_contract.Contract.BankId == "5881")))
                {
                    // The order data is decoded from base64 and copied as raw bytes, with no text
                    // conversion.
                    using (var outStream = new MemoryStream(Convert.FromBase64String(orderData)))
                    {
                        await _fileManager.CopyStreamToLocalStorage(outStream, tempFname, true);
                    }
                }
                else if ((orderData.Length > 19) && (orderData.Substring(0, 19) == "<?xml version=\"1.0\""))
                {
                    // Texterkennung für alle anderen wie DTA, Mt940, Esr oder LSV
                    var isoLatin1 = Encoding.GetEncoding("ISO-8859-1"); // convert to iso-latin-1
                    // Data starting with an XML declaration is re-encoded from UTF-8 bytes to
                    // ISO-8859-1 and back to a string. Characters outside Latin-1 become the
                    // encoder's replacement character before the text is appended.
                    var utf8 = Encoding.UTF8;
                    var utfBytes = utf8.GetBytes(orderData);
                    var latInBytes = Encoding.Convert(utf8, isoLatin1, utfBytes);
                    var convertedString = isoLatin1.GetString(latInBytes, 0, latInBytes.Length);
                    await _fileManager.AppendText(tempFname, convertedString);
                }
                else
                {
                    await _fileManager.AppendText(tempFname, orderData);
                    // For bank "230" DTA and LSV+ items, the text is parsed as an acknowledgement and the
                    // file is renamed to "Ack{seq}.{confirm}". A parse or rename error only logs
                    // and leaves Ack null, so the caller treats the download as having no
                    // acknowledgement.
                    if (_contract.Contract.BankId == "230")
                    {
                        ExceptionDispatchInfo capturedException = null;
                        try
                        {
                            var newPath = string.Empty;
                            if (BatchLogItemDto.Type == SessionTypeDTO.EbicsUploadDta
                                || BatchLogItemDto.Type == SessionTypeDTO.EbicsUpload_Valnerel_LsvPlus)
                            {
                                // The file is renamed after the parsed acknowledgement. Example:
                                // sequence number 00042 with confirmation ACK gives the name
                                // "Ack00042.ACK".
                                rc.Ack = new BriritorAck(orderData);
                                var pn = string.Format("Ack{0}.{1}", rc.Ack.SeqNumber, rc.Ack.MsgConfirm);
                                await ValnerelIntraService.SetOrigName(fileId, pn, pn);
                                newPath = await ValnerelIntraService.GetFilePath(fileId);

                                var existOld = await _specificPlatform.FileManager.Exists(tempFname);
                                var existNew = await _specificPlatform.FileManager.Exists(newPath);
                                // The move only happens when the old file exists and the new name
                                // is still free; either way, tempFname then points to the new
                                // path.
                                if (existOld && (!existNew))
                                {
                                    await _specificPlatform.FileManager.MoveFile(tempFname, newPath);
                                }
                                tempFname = newPath;
                            }

                        }
                        catch (Exception ex)
                        {
                            capturedException = ExceptionDispatchInfo.Capture(ex);
                            rc.Ack = null;
                        }

                        if (capturedException != null && capturedException.SourceException != null)
                        {
                            await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException,
                                "Exception in EbicsJob.DisplayResponseDetail");
                        }
                    }
                }

                // The size comes from the stored file info, not from the length of the order data
                // string.
                var fileData = await ValnerelIntraService.GetFileInfo(fileId);

                rc.Datasize = Convert.ToInt32(fileData.OriginalFileSize);

                // An empty file is deleted, while a non-empty one is finalised through UpdateFile.
                // Datasize is reported to GenericDownload as DataLen in both cases.
                if (rc.Datasize > 0)
                {
                    await ValnerelIntraService.UpdateFile(fileId);
                }
                else
                {
                    await DeleteFile(fileId);
                }
            }

            rc.ReturnString = bodyReturnCode;
            return rc;
        }

        /// <summary>
        /// Upload counterpart of the method above. It returns the body return code and passes back
        /// the transaction id, throwing on a missing or non-zero header code. It is synchronous
        /// because C# does not allow out parameters on async methods, so the log call is run and
        /// waited on.
        /// </summary>
        private string DisplayResponseDetail(out string transactionId, out int datasize,
            ResponseTypeUpldInitialisationData responseParser)
        {
            string headerReturnCode;
            string headerReportText;
            string bodyReturnCode;
            string transactionPhase;
            responseParser.GetResultDetails(out headerReturnCode, out headerReportText,
                out bodyReturnCode, out transactionId, out transactionPhase);
            datasize = 0;

            // The out parameter cannot be used inside the lambda, so it is copied to a local
            // first.
            var transId = transactionId;
            Task.Run(async () => await ValnerelLogger.InfoTask(LogType, "Response Details:" +
                "\r\n\tHeader RC:{0}" +
                "\r\n\tHeader Report: {1}" +
                "\r\n\tBdy RC: {2}" +
                "\r\n\tTrans-Id: {3}" +
                "\r\n\tTrans-Phase: {4}",
                headerReturnCode, headerReportText, bodyReturnCode, transId,
                transactionPhase)).Wait();

            if (string.IsNullOrEmpty(headerReturnCode) || Convert.ToInt32(headerReturnCode) != 0)
            {
                throw new Exception(string.Format("Error: {1} (Code: {0})", headerReturnCode, headerReportText));
            }

            return bodyReturnCode;
        }

        #endregion

        #region Remember INI and HIA responses

        /// <summary>
        /// INI success always sets IniReceived. A failure changes the state only from Initial to
        /// IniRejected. In any other case nothing is saved.
        /// </summary>
        private async Task ErfolgIniMeldungSpeichern(bool isOk)
        {
            var doNothing = true;

            if (isOk)
            {
                _contract.InitState = EbicsInitStateDTO.IniReceived;
                doNothing = false;
            }

            else if (_contract.InitState == EbicsInitStateDTO.Initial)
            {
                _contract.InitState = EbicsInitStateDTO.IniRejected;
                doNothing = false;
            }

            if (doNothing)
                return;

            await ValnerelIntraService.SaveContract(_contract);
        }

        /// <summary>
        /// HIA success always sets HiaReceived. A failure changes the state only from IniReceived
        /// to HiaRejected. Otherwise nothing is saved.
        /// </summary>
        private async Task ErfolgHiaMeldungSpeichern(bool isOk)
        {
            var doNothing = true;

            if (isOk)
            {
                _contract.InitState = EbicsInitStateDTO.HiaReceived;
                doNothing = false;
            }

            else if (_contract.InitState == EbicsInitStateDTO.IniReceived)
            {
                _contract.InitState = EbicsInitStateDTO.HiaRejected;
                doNothing = false;
            }

            if (doNothing)
                return;

            await ValnerelIntraService.SaveContract(_contract);
        }

        /// <summary>
        /// Success always sets HpbReceived. A failure changes the state only from Activated to
        /// HpbRejected. SendHpbReq calls this only on success.
        /// </summary>
        private async Task ErfolgHpbMeldungSpeichern(bool isOk)
        {
            var doNothing = true;

            if (isOk)
            {
                _contract.InitState = EbicsInitStateDTO.HpbReceived;
                doNothing = false;
            }

            else if (_contract.InitState == EbicsInitStateDTO.Activated)
            {
                _contract.InitState = EbicsInitStateDTO.HpbRejected;
                doNothing = false;
            }

            if (doNothing)
                return;

            await ValnerelIntraService.SaveContract(_contract);
        }

        /// <summary>
        /// Stores lastSeqNumber as the sent number of the session matching the item type and moves
        /// the expected number past it. The session is saved and the method returns after the first
        /// match. With no matching session, a new inactive, not allowed session is created, added
        /// to the contract and saved.
        /// </summary>
        private async Task UpdateBriritorSeqStatisticUnExpected(int lastSeqNumber)
        {
            foreach (var session in _contract.Contract.Sessions)
            {
                if (session.Type == BatchLogItemDto.Type)
                {
                    session.SentSequenceNumber = lastSeqNumber;
                    // A zero expected number means none was ever recorded. Example: last 41 gives
                    // expected 42.
                    if (session.ExpectedSequenceNumber == 0)
                        session.ExpectedSequenceNumber = lastSeqNumber + 1;
                    // Expected is pushed forward when it is not ahead of the sent number, unless
                    // sent is above 99000 while expected is below it. Example: expected 30, sent
                    // 41 gives expected 42. With expected 200 and sent 99500, expected stays 200.
                    if (session.ExpectedSequenceNumber <= session.SentSequenceNumber)
                    {
                        if ((session.ExpectedSequenceNumber >= 99000) || (session.SentSequenceNumber <= 99000))
                            session.ExpectedSequenceNumber = lastSeqNumber + 1;
                    }
                    // Wraps the five-digit range. Example: last number 99999 gives expected
                    // 100000, and 100000 % 99999 = 1.
                    if (session.ExpectedSequenceNumber > 99999) 
                        session.ExpectedSequenceNumber %= 99999;

                    await ValnerelIntraService.SaveSession(_contract.Contract.Id, session);
                    return;
                }
            }

            var ses = new SessionDTO();
            ses.Type = BatchLogItemDto.Type;
            ses.Name = BatchLogItemDto.Type.ToString();
            ses.IsAllowed = false;
            ses.IsActive = false;
            ses.SequenceNumber = 0;
            ses.SequenceErrorAt = null;
            // For a new session the expected number is the last number itself, or 1 when that is
            // 99999; the sent number is the last number.
            ses.ExpectedSequenceNumber = (lastSeqNumber == 99999) ? 1 : lastSeqNumber;
            ses.SentSequenceNumber = lastSeqNumber;
            _contract.Contract.Sessions.Add(ses);
            await ValnerelIntraService.SaveSession(_contract.Contract.Id, ses);
        }

        /// <summary>
        /// Compares an acknowledgement's sequence number with the expected one for the session
        /// matching the item type. It returns an error text while a mismatch is less than 5 days
        /// old, and otherwise an empty string. acceptAnySeq takes any number without error.
        /// </summary>
        private async Task<string> CheckSeqNumber(int receivedSeqNumber, bool acceptAnySeq)
        {
            var error = string.Empty;
            foreach (var session in _contract.Contract.Sessions)
            {
                if (session.Type == BatchLogItemDto.Type)
                {
                    // An unset expected number adopts the received one, so the first
                    // acknowledgement always matches.
                    if (session.ExpectedSequenceNumber == 0)
                    {
                        session.ExpectedSequenceNumber = receivedSeqNumber;
                    }

                    // Example of a mismatch: expected 42, received 45, and acceptAnySeq false. The
                    // first error time is set, an error text is returned, sent becomes 45 and
                    // expected 43, and the session is saved.
                    if (session.ExpectedSequenceNumber != receivedSeqNumber)
                    {
                        if (acceptAnySeq)
                        {
                            session.SentSequenceNumber = receivedSeqNumber;
                        }
                        else
                        {
                            if (session.SequenceErrorAt == null)
                                session.SequenceErrorAt = DateTime.Now;

                            // For 5 days after the first mismatch each acknowledgement with an
                            // unexpected number gives an error text. After that, a mismatch falls
                            // through, the error time is cleared, and the counters are realigned
                            // below.
                            if ((DateTime.Now - session.SequenceErrorAt.Value) < TimeSpan.FromDays(5))
                            {
                                error = string.Format("Unexpected or invalid BRIRITOR sequence number received. " +
                                    "Received: {0}; exprected: {1}; error encountered for the first time: {2}",
                                receivedSeqNumber.ToString("00000"), session.ExpectedSequenceNumber.ToString("00000"),
                                session.SequenceErrorAt.Value.ToString("dd.MM.yyyy HH.mm.ss"));
                                session.SentSequenceNumber = receivedSeqNumber;
                                session.ExpectedSequenceNumber++;

                                await ValnerelIntraService.SaveSession(_contract.Contract.Id, session);
                                return error;
                            }
                        }
                    }
                    // Reached on a match, on an accepted mismatch, or on a mismatch older than 5
                    // days; it clears the first error time so that the next mismatch starts a new
                    // 5-day window.
                    session.SequenceErrorAt = null;
                }
            }
            // Example: expected 42 and received 42. UpdateBriritorSeqStatisticUnExpected then sets
            // sent to 42 and expected to 43, or creates the session if no match was found.
            await UpdateBriritorSeqStatisticUnExpected(receivedSeqNumber);
            return error;
        }

        /// <summary>
        /// Captures the current sent number, expected number and first error time of the session
        /// matching the item type. With no such session it uses sent 0, expected 1 and no error
        /// time.
        /// </summary>
        private BriritorAckState GetNewBriritorAckState()
        {
            foreach (var session in _contract.Contract.Sessions)
            {
                if (session.Type == BatchLogItemDto.Type)
                {
                    return new BriritorAckState(session.SentSequenceNumber, session.ExpectedSequenceNumber, session.SequenceErrorAt);
                }
            }
            return new BriritorAckState(0, 1, null);
        }

        /// <summary>
        /// Adds the current counters of the matching session to the state as past values; with no
        /// matching session the state is left unchanged.
        /// </summary>
        private void SetNewBriritorAckState(ref BriritorAckState briritorAckState)
        {
            foreach (var session in _contract.Contract.Sessions)
            {
                if (session.Type == BatchLogItemDto.Type)
                {
                    briritorAckState.SetPastValues(session.SentSequenceNumber, session.ExpectedSequenceNumber, session.SequenceErrorAt);
                    return;
                }
            }
        }
        #endregion

    }

}
