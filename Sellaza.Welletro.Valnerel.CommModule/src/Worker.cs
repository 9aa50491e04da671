/*
 * Runs bank-transfer batch logs one contract at a time. A static dictionary keyed by contract id
 * acts as a gate, so only one Run per contract proceeds; the gate holder runs the requested batch
 * log and then keeps asking the intra service for pending batch logs of that contract until a
 * fetch comes back empty. For each batch log, RunBatchLog points the log manager at the batch
 * log's file and loads its items. ExecuteJob then gets the contract and has it pick a JobBase
 * through the Handle* visitor methods, logs in on the lowest-sequence item and executes every item
 * with retries. Failures are caught, logged and stored as batch-log or item states.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.SellazaEbanking;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule
{
    /// <summary>
    /// Sellaza.Welletro.Valnerel.CommModule.Worker manages the job execution process
    /// </summary>
    public class Worker : IContractVisitor<JobBase>
    {
        #region Fields   
        /// <summary>
        /// Passed unchanged into every job created by the Handle* visitor methods.
        /// </summary>
        protected readonly IHelperManager _platformSpecificManager;
        private readonly ValnerelLogManager _valnerelLog;
        private readonly IValnerelIntraService _valnerelIntraService;
        /// <summary>
        /// Static, so one lock serializes gate adds and removes across every Worker instance in the
        /// process.
        /// </summary>
        private static readonly object DictLock = new object();
        /// <summary>
        /// Outcome of the most recent login, written by StartJobTask and LoginTask and handed to
        /// job.Terminate. It is instance state, so it carries over between items and between batch
        /// logs run by the same Worker.
        /// </summary>
        private bool _isLoginSuccessful;
        /// <summary>
        /// Only the three-argument constructor sets this; with the two-argument constructor it
        /// stays null.
        /// </summary>
        private ModuleStartupParameters _startupParameters;
        /// <summary>
        /// Per-contract gate shared by all Workers: only the presence of a contract id matters
        /// here, and the stored value is never read in this class. An entry is added when a Run
        /// starts for a contract and removed once that Run has no pending batch logs left or exits.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, string> FileTransferStatuses = new ConcurrentDictionary<Guid, string>();

        #endregion

        #region Properties

        /// <summary>
        /// Returns null for a Worker built with the two-argument constructor.
        /// </summary>
        public ModuleStartupParameters StartupParams
        {
            get => _startupParameters;
        }

        #endregion

        #region C-Tor
        /// <summary>
        /// Initializes a new instance of the Sellaza.Welletro.Valnerel.CommModule.Worker class
        /// </summary>
        public Worker(IHelperManager helperManager, IValnerelIntraService valnerelIntraService)
        {
            #region Algorithm
            _platformSpecificManager = helperManager;
            _valnerelIntraService = valnerelIntraService;
            // One log manager per Worker. RunBatchLog later sets its ValnerelLogFileName to the
            // current batch log's file.
            _valnerelLog = new ValnerelLogManager(helperManager);
            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the Sellaza.Welletro.Valnerel.CommModule.Worker class
        /// </summary>
        public Worker(IHelperManager helperManager, IValnerelIntraService valnerelIntraService, ModuleStartupParameters startupParameters)
        {
            #region Algorithm
            _platformSpecificManager = helperManager;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLog = new ValnerelLogManager(helperManager);
            // Same setup as the other constructor, plus the startup parameters exposed through
            // StartupParams.
            _startupParameters = startupParameters;
            #endregion
        }
        #endregion



        #region Created by Developer
        #region Methods

        /// <summary>
        /// Reads the linker timestamp from the assembly file's PE/COFF header and returns it as
        /// local time. If the CodeBase location is not an existing file path, it returns
        /// default(DateTime), which is 0001-01-01 00:00.
        /// </summary>
        private static DateTime GetBuildDateTime(Assembly assembly)
        {
            var location = assembly.GetName().CodeBase;

            if (File.Exists(location))
            {
                // The buffer is the larger of the header size (20 bytes for _IMAGE_FILE_HEADER)
                // and 4 bytes, so it can hold both the 4-byte offset read and the whole header.
                var buffer = new byte[Math.Max(Marshal.SizeOf(typeof(_IMAGE_FILE_HEADER)), 4)];
                using (var fileStream = new FileStream(location, FileMode.Open, FileAccess.Read))
                {
                    // In the PE format, offset 0x3C of the DOS header holds the 32-bit file offset
                    // of the PE signature.
                    fileStream.Position = 0x3C;
                    fileStream.Read(buffer, 0, 4);
                    // Jumps to the PE signature. The next 4-byte read consumes the signature, so
                    // the following read starts exactly at the COFF file header.
                    fileStream.Position = BitConverter.ToUInt32(buffer, 0);
                    fileStream.Read(buffer, 0, 4);
                    fileStream.Read(buffer, 0, buffer.Length);
                }

                // The buffer is pinned so PtrToStructure can copy the raw bytes into the struct
                // from a fixed address. The handle is freed in finally even if marshalling throws.
                var pinnedBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    var coffHeader = (_IMAGE_FILE_HEADER)Marshal.PtrToStructure(
                        pinnedBuffer.AddrOfPinnedObject(), typeof(_IMAGE_FILE_HEADER));
                    // TimeDateStamp counts seconds since 1970-01-01. For example, a stamp of 86400
                    // gives 86400 × 10,000,000 ticks, which is 1970-01-02 00:00, and the result is
                    // then shifted into the local time zone.
                    return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1) + new TimeSpan(coffHeader.TimeDateStamp * TimeSpan.TicksPerSecond));

                }
                finally
                {
                    pinnedBuffer.Free();
                }

            }

            return new DateTime();
        }

        /// <summary>
        /// Builds the multi-line summary text that WriteSummaryLogTask logs at the end of a job.
        /// Null batch log, contract or item list arguments produce placeholder or empty values
        /// instead of throwing.
        /// </summary>
        private string GetLogSummary(BatchLogDTO batchLogDto, List<BatchLogItemDTO> batchLogItems, ContractDetailDTO contractDetailDto, string version, string fullLogPath)
        {
            // The de-CH culture is passed only to the header-level AppendFormat calls. The
            // per-item lines below use the current culture.
            CultureInfo ci = new CultureInfo("de-CH");
            StringBuilder exportString = new StringBuilder();
            // The build date resource may end with a line break; CR and LF are stripped so the
            // version line stays on one line.
            string buildDate = Properties.Resources.BuildDate.Replace("\r", "").Replace("\n", "");

            exportString.AppendLine();
            exportString.AppendLine("#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+##+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#");
            exportString.AppendLine("                                     Summary                 ");
            exportString.AppendLine("#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+##+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#");
            exportString.AppendLine();
            exportString.AppendLine();


            exportString.AppendFormat(ci, "Started: {0}", batchLogDto?.StartedAt.ToString() ?? "not started");
            exportString.AppendLine();
            exportString.AppendFormat(ci, "Finished: {0}", batchLogDto?.FinishedAt.ToString() ?? "not finished");
            exportString.AppendLine();
            exportString.AppendLine();

            // GetCallingAssembly names the assembly of the method that called GetLogSummary, and
            // it is appended on a tab-indented second line.
            exportString.AppendFormat(ci, $"SELLAZA Comm.Modules (new tech) Version: '{version}' (Build: {buildDate}" +
                                          $"{Environment.NewLine}\t{Assembly.GetCallingAssembly().GetName()}");
            exportString.AppendLine();

            exportString.AppendFormat(ci, "+BatchLogDTO.Id = {0}", batchLogDto?.Id.ToString() ?? string.Empty);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+BatchLogDTO.State = {0}", batchLogDto?.State.ToString() ?? string.Empty);
            exportString.AppendLine();
            exportString.AppendLine();

            exportString.AppendFormat(ci, "+Log: {0}", fullLogPath);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+ContractDetailDTO.Type: {0}", contractDetailDto?.Type);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+ContractDetailDTO.Number: {0}", contractDetailDto?.Number);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+ContractDetailDTO.BankId: {0}", contractDetailDto?.BankId);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+ContractDetailDTO.BankName: {0}", contractDetailDto?.BankName);
            exportString.AppendLine();
            // AuthMethod is checked separately because the null-conditional on contractDetailDto
            // alone would still dereference a null AuthMethod.
            exportString.AppendFormat(ci, "+ContractDetailDTO.AuthMethod.Type: {0}", contractDetailDto?.AuthMethod != null ? contractDetailDto.AuthMethod.Type.ToString() : string.Empty);
            exportString.AppendLine();
            exportString.AppendFormat(ci, "+ContractDetailDTO.AuthMethod.Name: {0}", contractDetailDto?.AuthMethod != null ? contractDetailDto.AuthMethod.Name : string.Empty);
            exportString.AppendLine();

            // Each item is written as a block headed by a star separator. A null or empty list
            // writes no item blocks.
            if (batchLogItems != null && batchLogItems.Count > 0)
            {
                foreach (BatchLogItemDTO batchLogItem in batchLogItems)
                {
                    exportString.AppendLine("**************************************************");
                    exportString.AppendFormat("+BatchLogItemDTO.Id: {0}", batchLogItem.Id);
                    exportString.AppendLine();
                    exportString.AppendFormat("+BatchLogItemDTO.Type: {0}", batchLogItem.Type);
                    exportString.AppendLine();
                    exportString.AppendFormat("+BatchLogItemDTO.State: {0}", batchLogItem.State);
                    exportString.AppendLine();
                    exportString.AppendFormat("+BatchLogItemDTO.StartedAt: {0}", batchLogItem.StartedAt);
                    exportString.AppendLine();
                    exportString.AppendFormat("+BatchLogItemDTO.FinishedAt: {0}", batchLogItem.FinishedAt);
                    exportString.AppendLine();
                    exportString.AppendFormat("+BatchLogItemDTO.DetailInfo: {0}", batchLogItem.DetailInfo);
                }
            }

            exportString.AppendLine();
            exportString.AppendLine();
            exportString.AppendLine("#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+##+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#+#");

            return exportString.ToString();
        }

        /// <summary>
        /// Executes all job found in all transfer
        /// </summary>
        public async Task Run(BatchLogDTO batchLog, string languageCode)
        {
            // StringResource.Culture is static, so this sets the resource language for the whole
            // process. An unknown or null languageCode throws here, before the gate is taken.
            StringResource.Culture = new CultureInfo(languageCode);


            bool entryApproved;
            // Only one caller can add the contract id. A second concurrent Run for the same
            // contract gets false and returns without running anything, leaving the gate holder's
            // pending-list polling to process further batch logs.
            lock (DictLock)
            {
                entryApproved = FileTransferStatuses.TryAdd(batchLog.ContractId, "OK");
            }

            if (entryApproved)
            {
                // Set when the loop itself removes the gate. The finally block then must not
                // remove it again, because by then another Run may already have taken the gate for
                // this contract.
                bool gateReleased = false;
                try
                {
                await _valnerelLog.InfoTask(LogType.Application,
                    "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: LanguageCode = \"{0}\" BatchLogDTO.Id = \"{1}\" BatchLogDTO.ContractId = \"{2}\" BatchLogDTO.CreatedAt = \"{3}\"",
                    languageCode, batchLog.Id, batchLog.ContractId, batchLog.CreatedAt);

                await _valnerelLog.InfoTask(LogType.Temporary,
                    "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: LanguageCode = \"{0}\" BatchLogDTO.Id = \"{1}\" BatchLogDTO.ContractId = \"{2}\" BatchLogDTO.CreatedAt = \"{3}\"",
                    languageCode, batchLog.Id, batchLog.ContractId, batchLog.CreatedAt);

                await RunBatchLog(batchLog, languageCode);

                // get other pending batchLogs first
                await _valnerelLog.InfoTask(LogType.Application, "BatchLogDTO.State = \"{0}\" BatchLogDTO.FinishedAt = \"{1}\"",
                    batchLog.State, batchLog.FinishedAt);

                // The pending list is fetched only after the requested batch log has finished, so
                // it holds whatever is still pending at that moment.
                ListResult<BatchLogInternalDTO> pendingList = await _valnerelIntraService.GetPendingBatchLogList(batchLog.ContractId);

                bool continueProcess = true;

                // Each pass runs the entire fetched list and then fetches again. The loop ends
                // only on a pass whose fetched list is empty. For example, fetches returning 2,
                // then 1, then 0 batch logs run three batch logs in two passes and release the
                // gate on the third pass.
                while (continueProcess)
                {
                    // The emptiness check and the gate removal happen under DictLock, the same
                    // lock used for TryAdd. A new caller therefore either sees the gate still held
                    // or can take it fresh after release.
                    lock (DictLock)
                    {
                        continueProcess = pendingList.List.Any();

                        if (!continueProcess)
                        {
                            FileTransferStatuses.TryRemove(batchLog.ContractId, out _);
                            gateReleased = true;
                        }
                    }

                    // After the gate is released in this pass the list is empty, so this loop does
                    // nothing and the while condition ends the run.
                    foreach (BatchLogInternalDTO pendingBatchLog in pendingList.List)
                    {
                        await _valnerelLog.InfoTask(LogType.Application,
                            "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: LanguageCode = \"{0}\" BatchLogDTO.Id = \"{1}\" BatchLogDTO.ContractId = \"{2}\" BatchLogDTO.CreatedAt = \"{3}\"",
                            languageCode, pendingBatchLog.Id, pendingBatchLog.ContractId, pendingBatchLog.CreatedAt);

                        await _valnerelLog.InfoTask(LogType.Temporary,
                            "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: LanguageCode = \"{0}\" BatchLogDTO.Id = \"{1}\" BatchLogDTO.ContractId = \"{2}\" BatchLogDTO.CreatedAt = \"{3}\"",
                            languageCode, pendingBatchLog.Id, pendingBatchLog.ContractId, pendingBatchLog.CreatedAt);

                        await RunBatchLog(pendingBatchLog, languageCode);

                        await _valnerelLog.InfoTask(LogType.Application, "BatchLogDTO.State = \"{0}\" BatchLogDTO.FinishedAt = \"{1}\"",
                            batchLog.State, batchLog.FinishedAt);
                    }

                    // Refetches only while work was found. Once the gate is released, no further
                    // service call is made.
                    if (continueProcess)
                    {
                        pendingList = await _valnerelIntraService.GetPendingBatchLogList(batchLog.ContractId);
                    }
                }
                }
                finally
                {
                    // Covers exits by exception, where the loop never released the gate, so the
                    // contract is not left blocked for later Run calls.
                    if (!gateReleased)
                    {
                        lock (DictLock)
                        {
                            FileTransferStatuses.TryRemove(batchLog.ContractId, out _);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same gate and pending-list loop as the DTO overload, but it starts from a batch log id.
        /// Each batch log, including the pending ones, is loaded by id through RunBatchLog(Guid,
        /// string).
        /// </summary>
        public async Task Run(Guid batchLogId, Guid contractId, string languageCode)
        {
            StringResource.Culture = new CultureInfo(languageCode);

            bool entryApproved;
            lock (DictLock)
            {
                entryApproved = FileTransferStatuses.TryAdd(contractId, "OK");
            }

            if (entryApproved)
            {
                bool gateReleased = false;
                try
                {
                await RunBatchLog(batchLogId, languageCode);

                ListResult<BatchLogInternalDTO> pendingList = await _valnerelIntraService.GetPendingBatchLogList(contractId);

                bool continueProcess = true;

                while (continueProcess)
                {
                    lock (DictLock)
                    {
                        continueProcess = pendingList.List.Any();

                        if (!continueProcess)
                        {
                            FileTransferStatuses.TryRemove(contractId, out _);
                            gateReleased = true;
                        }
                    }

                    foreach (BatchLogInternalDTO pendingBatchLog in pendingList.List)
                    {
                        await RunBatchLog(pendingBatchLog.Id, languageCode);
                    }

                    if (continueProcess)
                    {
                        pendingList = await _valnerelIntraService.GetPendingBatchLogList(contractId);
                    }
                }
                }
                finally
                {
                    if (!gateReleased)
                    {
                        lock (DictLock)
                        {
                            FileTransferStatuses.TryRemove(contractId, out _);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the batch log by id and then runs it. Entry messages go to both the Application
        /// and the Temporary log because the batch log's own file is not known yet;
        /// RunBatchLog(BatchLogDTO) later appends the Temporary log to that file.
        /// </summary>
        private async Task RunBatchLog(Guid batchLogId, string languageCode)
        {
            ExceptionDispatchInfo capturedException = null;
            BatchLogDTO batchLog = null;

            await _valnerelLog.InfoTask(LogType.Application,
                "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: BatchLogId = \"{0}\" LanguageCode = \"{1}\"", batchLogId,
                languageCode);

            await _valnerelLog.InfoTask(LogType.Temporary,
                "Entered Sellaza.Welletro.Valnerel.CommModule.Worker.Run: BatchLogId = \"{0}\" LanguageCode = \"{1}\"", batchLogId,
                languageCode);
            try
            {
                await _valnerelLog.DebugTask(LogType.Application,
                    "Call ValnerelIntraService.FindBatchLogById BatchLogId = \"{0}\"", batchLogId);

                await _valnerelLog.DebugTask(LogType.Temporary,
                    "Call ValnerelIntraService.FindBatchLogById BatchLogId = \"{0}\"", batchLogId);

                // A lookup failure or a null result is caught below and reported through
                // HandleException. Because batchLog is still null at that point, no batch-log
                // state is stored.
                batchLog = await _valnerelIntraService.FindBatchLogById(batchLogId);

                if (batchLog == null)
                {
                    await _valnerelLog.FatalTask(LogType.Application, "BatchLog not found!");
                    throw new Exception("BatchLog not found!");
                }

                await _valnerelLog.InfoTask(LogType.Temporary,
                    "ValnerelIntraService.FindBatchLogById returned:  BatchLogDTO.ContractId = \"{0}\" BatchLogDTO.CreatedAt = \"{1}\"",
                    batchLog.ContractId, batchLog.CreatedAt);

                await _valnerelLog.InfoTask(LogType.Application,
                    "ValnerelIntraService.FindBatchLogById returned:  BatchLogDTO.ContractId = \"{0}\" BatchLogDTO.CreatedAt = \"{1}\"",
                    batchLog.ContractId, batchLog.CreatedAt);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                if (capturedException != null)
                {
                    await HandleException(LogType.Application, capturedException,
                        "Exception in Sellaza.Welletro.Valnerel.CommModule.Worker.Run", batchLog);
                }
            }

            // Runs even after a failed lookup. With a null batchLog, the first member access in
            // the overload below throws, and that exception is caught and logged there.
            await RunBatchLog(batchLog, languageCode);
        }

        /// <summary>
        /// Runs one loaded batch log end to end. It points the log manager at the batch log's file,
        /// copies the temporary log into it, loads the items and hands them to ExecuteJob, or marks
        /// the batch log ExecutionFailed when there are none. Any exception is captured and passed
        /// to HandleException, which marks the batch log ExceptionOccurred; the exception is not
        /// rethrown.
        /// </summary>
        private async Task RunBatchLog(BatchLogDTO batchLog, string languageCode)
        {
            ExceptionDispatchInfo capturedException = null;

            try
            {
                await _valnerelLog.DebugTask(LogType.Application,
                    "Call ValnerelIntraService.GetFilePath BatchLogDTO.LogId = \"{0}\"", batchLog.LogId);

                await _valnerelLog.DebugTask(LogType.Temporary,
                    "Call ValnerelIntraService.GetFilePath BatchLogDTO.LogId = \"{0}\"", batchLog.LogId);

                // This must happen before any LogByBatchLogId message and before the temporary log
                // is appended, since both write to this file.
                _valnerelLog.ValnerelLogFileName = await _valnerelIntraService.GetFilePath(batchLog.LogId);

                await _valnerelLog.InfoTask(LogType.Application,
                    "ValnerelIntraService.GetFilePath returned: ValnerelLogFilePath = \"{0}\"", _valnerelLog.ValnerelLogFileName);

                await _valnerelLog.InfoTask(LogType.Temporary,
                    "ValnerelIntraService.GetFilePath returned: ValnerelLogFilePath = \"{0}\"", _valnerelLog.ValnerelLogFileName);

                // A null or empty path throws into the catch below, so the batch log ends as
                // ExceptionOccurred and no items run.
                if (String.IsNullOrEmpty(_valnerelLog.ValnerelLogFileName))
                {
                    await _valnerelLog.FatalTask(LogType.Application, "ValnerelLogFileName is NULL or empty!");
                    throw new Exception("ValnerelLogFileName is NULL or empty!");
                }

                await _valnerelLog.DebugTask(LogType.Application,
                    "Copy all text from the temporary log file to the valnerel log file.");

                // A false result is treated like an exception: it is logged as fatal and thrown so
                // HandleException records ExceptionOccurred.
                if (!await _valnerelLog.AppendAllTextFromTempLogTask())
                {
                    await _valnerelLog.FatalTask(LogType.Application,
                        "The temporary file is NOT copied to the \"{0}\"!", _valnerelLog.ValnerelLogFileName);

                    throw new Exception(String.Format("The temporary file is NOT copied to the \"{0}\"!",
                        _valnerelLog.ValnerelLogFileName));
                }

                await _valnerelLog.DebugTask(LogType.LogByBatchLogId,
                    "Call ValnerelIntraService.GetBatchLogItemListByBatchLog BatchLogDTO.Id = \"{0}\"", batchLog.Id);
                await _valnerelLog.DebugTask(LogType.Application,
                    "Call ValnerelIntraService.GetBatchLogItemListByBatchLog BatchLogDTO.Id = \"{0}\"", batchLog.Id);

                ListResult<BatchLogItemDTO> batchLogItems =
                    await _valnerelIntraService.GetBatchLogItemListByBatchLog(batchLog.Id);

                // The items are checked at three levels because the result object, its list and
                // the list's content can each be missing. Only a non-empty list reaches
                // ExecuteJob, which relies on at least one item for First().
                if (batchLogItems != null && batchLogItems.List != null && batchLogItems.List.Any())
                {
                    foreach (BatchLogItemDTO batchLogItem in batchLogItems.List)
                    {
                        await _valnerelLog.InfoTask(LogType.LogByBatchLogId,
                            "ValnerelIntraService.GetBatchLogItemListByBatchLog returned: BatchLogItemDTO.Id = \"{0}\" BatchLogItemDTO.Type = \"{1}\"",
                            batchLogItem.Id, batchLogItem.Type);
                    }

                    // ExecuteJob changes item states in place on these same objects, so the loop
                    // after it logs the states after execution.
                    await ExecuteJob(languageCode, batchLog, batchLogItems.List);

                    foreach (BatchLogItemDTO batchLogItem in batchLogItems.List)
                    {
                        await _valnerelLog.InfoTask(LogType.Application,
                            "BatchLogItemDTO.Id = \"{0}\" BatchLogItemDTO.State = \"{1}\"", batchLogItem.Id,
                            batchLogItem.State);
                    }
                }
                else
                {
                    // With no items nothing is executed. StartedAt and FinishedAt get the same
                    // current time and the batch log is stored as ExecutionFailed.
                    await _valnerelLog.ErrorTask(LogType.Application,
                        "Error in Sellaza.Welletro.Valnerel.CommModule.Worker.Run: BatchLogItem list is empty!");

                    batchLog.StartedAt = DateTime.Now;
                    batchLog.FinishedAt = DateTime.Now;
                    await BatchLogUtil.SetBatchLogDTOStateTask(LogType.Application,
                        ExecStateDTO.ExecutionFailed,
                        batchLog, _valnerelIntraService, _valnerelLog);
                }

                // Only reached when nothing threw. On the exception path the temporary log is not
                // deleted here.
                await _valnerelLog.DeleteTempLogTask();

                await _valnerelLog.InfoTask(LogType.Application,
                    "Exit Sellaza.Welletro.Valnerel.CommModule.Worker.Run: BatchLogDTO.State =  \"{0}\"",
                    batchLog?.State.ToString() ?? string.Empty);
            }
            catch (Exception ex)
            {
                // The exception is captured so it can be awaited on in finally through
                // HandleException instead of propagating to Run.
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                if (capturedException != null)
                {
                    await HandleException(LogType.Application, capturedException,
                        "Exception in Sellaza.Welletro.Valnerel.CommModule.Worker.Run", batchLog);
                }
            }

            await _valnerelLog.InfoTask(LogType.Application,
                "Exit Sellaza.Welletro.Valnerel.CommModule.Worker.Run: BatchLogDTO.State =  \"{0}\"",
                batchLog?.State.ToString() ?? string.Empty);
        }

        /// <summary>
        /// Logs the captured exception as fatal, with its source exception when present. When a
        /// batch log is known, it also stores the batch log as ExceptionOccurred through
        /// BatchLogUtil; otherwise only the log entry is written.
        /// </summary>
        private async Task HandleException(LogType logType, ExceptionDispatchInfo capturedException,
            string exceptionMessage, BatchLogDTO batchLogDto)
        {
            if (capturedException.SourceException != null)
            {
                await _valnerelLog.FatalExceptionTask(logType, capturedException.SourceException, exceptionMessage);
            }
            else
            {
                await _valnerelLog.FatalTask(logType, exceptionMessage);
            }

            if (batchLogDto != null)
            {
                await BatchLogUtil.SetBatchLogDTOStateTask(logType, ExecStateDTO.ExceptionOccurred,
                    batchLogDto, _valnerelIntraService, _valnerelLog);
            }
        }

        /// <summary>
        /// Looks up the log file path again from logId so the summary can show it. Without an intra
        /// service the path is reported as an empty string.
        /// </summary>
        private async Task WriteSummaryLogTask(LogType logType, BatchLogDTO batchLogDto, List<BatchLogItemDTO> batchLogItems, ContractDetailDTO contractDetailDto, string version, Guid logId)
        {
            var tempFile = string.Empty;
            if (_valnerelIntraService != null)
            {
                tempFile = await _valnerelIntraService.GetFilePath(logId);
            }

            var summaryString = GetLogSummary(batchLogDto, batchLogItems, contractDetailDto, version, tempFile);
            await _valnerelLog.InfoTask(logType, summaryString);
        }

        /// <summary>
        /// Virtual, so a derived Worker can supply the contract from somewhere other than the intra
        /// service.
        /// </summary>
        public virtual async Task<ContractBaseDTO> GetContractBase(Guid contractId)
        {
            return await _valnerelIntraService.GetContract(contractId);
        }

        /// <summary>
        /// Actual executor of a filetransfer/payment task
        /// </summary>
        /// <param name="languageCode"></param>
        /// <param name="batchLog"></param>
        /// <param name="batchLogItems"></param>
        private async Task ExecuteJob(string languageCode, BatchLogDTO batchLog, List<BatchLogItemDTO> batchLogItems)
        {
            // Order of work: get the contract, create the job through the visitor, run SetData and
            // StartJobTask on the lowest-sequence item, then execute every item in sequence order
            // and call Terminate. Each early exit still writes a summary. The contract-missing and
            // job-missing paths also store ExceptionOccurred; the login-failure paths rely on the
            // state already saved by StartJobTask or LoginTask.
            await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Entered Worker.ExecuteJob: BatchLogDTO.Id = \"{0}\"",
                batchLog.Id);

            await _valnerelLog.DebugTask(LogType.LogByBatchLogId,
                "Call ValnerelIntraService.GetContract:  BatchLogDTO.ContractId = \"{0}\"", batchLog.ContractId);

            // A null contract ends the job with StartedAt and FinishedAt both set to now and no
            // software version in the summary.
            ContractBaseDTO contractBase = await GetContractBase(batchLog.ContractId);

            if (contractBase == null)
            {
                await _valnerelLog.FatalTask(LogType.LogByBatchLogId, "Fatal error in Worker.ExecuteJob: Message = \"Contract does not exist!\"");
                batchLog.StartedAt = System.DateTime.Now;
                batchLog.FinishedAt = System.DateTime.Now;
                await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Exit Worker.ExecuteJob: BatchLogDTO.State =  \"{0}\"",
                    batchLog.State);
                await WriteSummaryLogTask(LogType.LogByBatchLogId, batchLog, batchLogItems, null, string.Empty, batchLog.LogId);
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType.LogByBatchLogId, ExecStateDTO.ExceptionOccurred, batchLog, _valnerelIntraService, _valnerelLog);
                return;
            }

            await _valnerelLog.InfoTask(LogType.LogByBatchLogId,
                "ValnerelIntraService.GetContract returned:: ContractBaseDTO.ContractDetailDTO.Type =  \"{0}\"",
                contractBase.Contract?.Type.ToString() ?? string.Empty);

            // Double dispatch: the contract calls back the Handle* overload for its own type.
            // Overloads that throw NotImplementedException propagate out of ExecuteJob, and
            // RunBatchLog then marks the batch log ExceptionOccurred.
            JobBase job = contractBase.Accept(this);
            // StartedAt is set after the job is chosen, so a throwing Handle* method leaves
            // StartedAt unset.
            batchLog.StartedAt = System.DateTime.Now; // Set BatchLogDTO StartedAt

            if (job == null)
            {
                await _valnerelLog.ErrorTask(LogType.LogByBatchLogId, "Fatal error in Worker.ExecuteJob: Message = \"Job does not exist!\"");
                batchLog.FinishedAt = System.DateTime.Now;
                await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Exit Worker.ExecuteJob: BatchLogDTO.State =  \"{0}\"",
                    batchLog.State);
                await WriteSummaryLogTask(LogType.LogByBatchLogId, batchLog, batchLogItems, contractBase.Contract, string.Empty, batchLog.LogId);
                await BatchLogUtil.SetBatchLogDTOStateTask(LogType.LogByBatchLogId, ExecStateDTO.ExceptionOccurred, batchLog, _valnerelIntraService, _valnerelLog);
                return;
            }

            // A lazy LINQ query. It is sorted again each time it is enumerated (by First and by
            // the foreach), but it yields the same item objects, so state changes stay visible.
            // OrderBy is stable, so items with equal Sequence keep their list order.
            var batchLogItemsOrderBySeq = batchLogItems.OrderBy(x => x.Sequence);
            // The caller only passes non-empty lists, so First does not throw here. This item is
            // the one used for the initial login.
            BatchLogItemDTO firstLogItem = batchLogItemsOrderBySeq.First();

            // SetData must run before StartJobTask, since it gives the job the service, log
            // manager, batch log, first item and contract it works with.
            await job.SetData(_valnerelIntraService, _valnerelLog, batchLog, firstLogItem, contractBase.Contract, languageCode, LogType.LogByBatchLogId);
            await StartJobTask(job, batchLog, firstLogItem, LogType.LogByBatchLogId);

            // StartJobTask signals a failed start or login only through batchLog.State. In that
            // case no item is executed and Terminate gets true as its second argument.
            if (batchLog.State == ExecStateDTO.ExceptionOccurred)
            {
                await job.Terminate(_isLoginSuccessful, true, LogType.LogByBatchLogId);
                await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Exit Worker.ExecuteJob: BatchLogDTO.State = \"{0}\"",
                    batchLog.State);
                await WriteSummaryLogTask(LogType.LogByBatchLogId, batchLog, batchLogItems, contractBase.Contract, job.GetSwVersion(), batchLog.LogId);
                return;
            }

            // Items run strictly in sequence order. A failed item does not stop later items; only
            // a failed login ends the loop early.
            foreach (BatchLogItemDTO item in batchLogItemsOrderBySeq)
            {
                // A login check runs only for items that differ from the first item in both
                // Sequence and Id. For example, with items A(seq 1), B(seq 2) and C(seq 2), B and
                // C each get a LoginTask. With A(seq 1) and B(seq 1), B shares the first item's
                // sequence and runs on A's login.
                if (item.Sequence != firstLogItem.Sequence && item.Id != firstLogItem.Id)
                {
                    await LoginTask(job, batchLog, item, LogType.LogByBatchLogId);

                    if (batchLog.State == ExecStateDTO.ExceptionOccurred)
                    {
                        await job.Terminate(_isLoginSuccessful, true, LogType.LogByBatchLogId);
                        await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Exit Worker.ExecuteJob: BatchLogDTO.State = \"{0}\"",
                            batchLog.State);
                        await WriteSummaryLogTask(LogType.LogByBatchLogId, batchLog, batchLogItems, contractBase.Contract, job.GetSwVersion(), batchLog.LogId);
                        return;
                    }
                }

                // Retries an item while it reports ExecutionFailed. Any other state ends the loop
                // at once.
                int counter = 0;
                do
                {
                    await _valnerelLog.DebugTask(LogType.LogByBatchLogId,
                        "Execute Job.ExecuteBatchLogItem: BatchLogItemDTO.Id = \"{0}\" Counter = \"{1}\"", item.Id,
                        counter);
                    await job.ExecuteBatchLogItem(item);
                    await _valnerelLog.InfoTask(LogType.LogByBatchLogId,
                        "Job.ExecuteBatchLogItem returned: BatchLogItemDTO.State = \"{0}\"", item.State);

                    counter++;

                    // The count goes 1 to 10 over the first ten executions, so the eleventh
                    // execution makes it 11. That execution's state is then overwritten with
                    // ExceptionOccurred, which ends the loop; an item runs at most 11 times.
                    if (counter > 10)
                    {
                        await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Counter = \"{0}\" Message = \"Stop retrying\"",
                            counter);
                        item.State = ItemExecStateDTO.ExceptionOccurred;
                    }
                    else
                    {
                        if (item.State == ItemExecStateDTO.ExecutionFailed)
                        {
                            await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Retry execution");
                        }
                    }
                } while (item.State == ItemExecStateDTO.ExecutionFailed);
            }

            // Normal end of the job. The false second argument is what separates this call from
            // the early-exit calls above.
            await job.Terminate(_isLoginSuccessful, false, LogType.LogByBatchLogId);
            await _valnerelLog.DebugTask(LogType.LogByBatchLogId, "Exit Worker.ExecuteJob: BatchLogDTO.State = \"{0}\"",
                batchLog.State);
            await WriteSummaryLogTask(LogType.LogByBatchLogId, batchLog, batchLogItems, contractBase.Contract, job.GetSwVersion(), batchLog.LogId);
        }

        /// <summary>
        /// Starts the job and performs the first login on the given item. A login result other than
        /// IspContinue, or any exception, marks the batch log ExceptionOccurred and saves it. That
        /// state is the only signal ExecuteJob checks afterwards.
        /// </summary>
        private async Task StartJobTask(JobBase job, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, LogType logType)
        {
            await _valnerelLog.DebugTask(logType,
                "Entered Worker.StartJob: BatchLogDTO.Id = \"{0}\" BatchLogDTO.ContractId = \"{1}\"", batchLog.Id,
                batchLog.ContractId);

            ExceptionDispatchInfo capturedException = null;
            try
            {
                // Start must come before ExecLogin; both run inside the try, so an exception from
                // either is handled in finally.
                await job.Start(logType);
                ExeResult loginExeResult = await job.ExecLogin(batchLogItem);
                // Set before the failure branch, so Terminate later learns whether this login
                // succeeded even when the job stops.
                _isLoginSuccessful = loginExeResult.Status == ExeStatus.IspContinue;
                // On a failed login the job maps the login result onto the item through
                // UpdateState. The item is saved first, then the batch log.
                if (loginExeResult.Status != ExeStatus.IspContinue)
                {
                    batchLog.State = ExecStateDTO.ExceptionOccurred;
                    batchLog.FinishedAt = System.DateTime.Now;
                    job.UpdateState(batchLogItem, loginExeResult);
                    await job.SaveTask(batchLogItem, logType);
                    await job.SaveTask(batchLog, logType);
                }
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                // On an exception the item gets ExceptionOccurred and a DetailInfo built with code
                // 99 from the exception message and stack trace, and the item and batch log are
                // saved. _isLoginSuccessful keeps its previous value if the exception came before
                // the login result was read.
                if (capturedException != null && capturedException.SourceException != null)
                {
                    await _valnerelLog.FatalExceptionTask(logType, capturedException.SourceException, "Exception in  Worker.StartJobTask");

                    batchLogItem.State = ItemExecStateDTO.ExceptionOccurred;
                    batchLogItem.FinishedAt = System.DateTime.Now;
                    string additionalText = "Exception.Message = " + capturedException.SourceException.Message +
                                            " Exception.StackTrace = " + capturedException.SourceException.StackTrace;
                    batchLogItem.DetailInfo = JobBase.GetDetailInfo(99, additionalText);
                    await job.SaveTask(batchLogItem, logType);

                    batchLog.State = ExecStateDTO.ExceptionOccurred;
                    batchLog.FinishedAt = System.DateTime.Now;
                    await job.SaveTask(batchLog, logType);
                }
            }

            await _valnerelLog.DebugTask(logType, "Exit Worker.StartJobTask: BatchLogDTO.State = \"{0}\"", batchLog.State);
        }

        /// <summary>
        /// Logs in again before a later item when the job says a login is needed. A failed login or
        /// an exception marks the batch log and the item ExceptionOccurred and saves both, with the
        /// batch log saved before the item, the reverse of StartJobTask.
        /// </summary>
        private async Task LoginTask(JobBase job, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, LogType logType)
        {
            await _valnerelLog.DebugTask(logType, "Entered Worker.Login: BatchLogDTO.Id = \"{0}\" BatchLogDTO.ContractId = \"{1}\"",
                batchLog.Id, batchLog.ContractId);

            // Defaults to IspContinue, so when no login is required the item counts as logged in
            // and _isLoginSuccessful becomes true.
            ExeResult loginStatus = new ExeResult { Status = ExeStatus.IspContinue };
            ExceptionDispatchInfo capturedException = null;

            try
            {
                if (await job.IsLoginRequiredTask())
                {
                    // Cleared before the call so that, if ExecLogin throws, the field reads false
                    // when ExecuteJob passes it to Terminate.
                    _isLoginSuccessful = false;
                    loginStatus = await job.ExecLogin(batchLogItem);
                }

                _isLoginSuccessful = loginStatus.Status == ExeStatus.IspContinue;
                if (loginStatus.Status != ExeStatus.IspContinue)
                {
                    batchLog.State = ExecStateDTO.ExceptionOccurred;
                    batchLog.FinishedAt = System.DateTime.Now;
                    await job.SaveTask(batchLog, logType);
                    job.UpdateState(batchLogItem, loginStatus);
                    await job.SaveTask(batchLogItem, logType);
                }
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                // Same exception handling as StartJobTask: fatal log, then ExceptionOccurred and
                // FinishedAt on the batch log, and ExceptionOccurred with a code-99 DetailInfo on
                // the item.
                if (capturedException != null && capturedException.SourceException != null)
                {
                    await _valnerelLog.FatalExceptionTask(logType, capturedException.SourceException, "Exception in  Worker.Login");

                    batchLog.State = ExecStateDTO.ExceptionOccurred;
                    batchLog.FinishedAt = System.DateTime.Now;
                    await job.SaveTask(batchLog, logType);

                    batchLogItem.State = ItemExecStateDTO.ExceptionOccurred;
                    batchLogItem.FinishedAt = System.DateTime.Now;
                    string additionalText = "Exception.Message = " + capturedException.SourceException.Message + " Exception.StackTrace = " + capturedException.SourceException.StackTrace;
                    batchLogItem.DetailInfo = JobBase.GetDetailInfo(99, additionalText);
                    await job.SaveTask(batchLogItem, logType);
                }
            }

            await _valnerelLog.DebugTask(logType, "Exit Worker.Login: BatchLogDTO.State = \"{0}\"", batchLog.State);
        }
        #endregion

        #region IContractVisitor Members

        /// <summary>
        /// Each implemented Handle* method builds a new job from the platform manager and the
        /// visited contract. The contract's Accept decides which overload is called.
        /// </summary>
        public JobBase HandleDirectNet(DirectNetContractDTO c)
        {
            return new DirectNetJob(_platformSpecificManager, c);
        }

        public JobBase HandleMbsip(MbsipContractDTO c)
        {
            return new MbsipJob(_platformSpecificManager, c);
        }

        /// <summary>
        /// Four overloads serve the four MiroTroBanking contract types, and each returns its own
        /// job class.
        /// </summary>
        public JobBase HandleMiroTroBanking(MiroTroBankingSoftCertContractDTO c)
        {
            return new MiroTroBankingSoftCertJob(_platformSpecificManager, c);
        }

        public JobBase HandleMiroTroBanking(MiroTroBankingStandardContractDTO c)
        {
            return new MiroTroBankingMTanJob(_platformSpecificManager, c);
        }

        public JobBase HandleMiroTroBanking(MiroTroBankingHwTokenContractDTO c)
        {
            return new MiroTroBankingHwTokenJob(_platformSpecificManager, c);
        }

        public JobBase HandleMiroTroBanking(MiroTroBankingEMatrixContractDTO c)
        {
            return new MiroTroBankingEMatrixJob(_platformSpecificManager, c);
        }

        public JobBase HandleFinnova(FinnovaStandardContractDTO c)
        {
            return new FinnovaStandardJob(_platformSpecificManager, c);
        }

        public JobBase HandleFinnova(FinnovaSoftCertContractDTO c)
        {
            return new FinnovaSoftCertJob(_platformSpecificManager, c);
        }

        public JobBase HandleBriritorOfx(BriritorOfxContractDTO c)
        {
            return new BriritorOfxJob(_platformSpecificManager, c);
        }

        public JobBase HandleSobaco(SobacoContractDTO c)
        {
            return new SobacoJob(_platformSpecificManager, c);
        }

        // Not Implemented!!!
        public JobBase HandleAlvier(AlvierContractDTO c)
        {
            // Reaching any NotImplementedException visitor ends ExecuteJob with an exception,
            // which RunBatchLog records as ExceptionOccurred on the batch log.
            throw new NotImplementedException();
        }

        public JobBase HandleEvvizaNet(EvvizaNetContractDTO c)
        {
            return new EvvizaNetJob(_platformSpecificManager, c);
        }

        public JobBase HandleCyberIbis(CyberIbisContractDTO c)
        {
            return new CyberIbisBaseJob(_platformSpecificManager, c);
        }

        public JobBase HandleEFinance(EFinanceContractDTO c)
        {
            return new EFinanceBaseJob(_platformSpecificManager, c);
        }

        public JobBase HandleAlsaria(AlsariaContractDTO c)
        {
            return new AlsariaBaseJob(_platformSpecificManager, c);
        }

        public JobBase HandlePayNet(PayNetContractDTO c)
        {
            return new PayNetBaseJob(_platformSpecificManager, c);
        }

        // Not Implemented!!!
        public JobBase HandleYellowBill(YellowBillContractDTO c)
        {
            throw new NotImplementedException();
        }

        // Not Implemented!!!
        public JobBase HandleSbs5(Sbs5ContractDTO c)
        {
            throw new NotImplementedException();
        }

        // Not Implemented!!!
        public JobBase HandleDataLink(DataLinkContractDTO c)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Virtual, so a derived Worker can return a different job for standard EBICS contracts.
        /// </summary>
        public virtual JobBase HandleEbics(EbicsStandardContractDTO c)
        {
            return new EbicsStandardJob(_platformSpecificManager, c);
        }

        // Not Implemented in new version!!!!
        public virtual JobBase HandleEbics(EbicsCertificateContractDTO c)
        {
            // Virtual like the standard overload; a derived Worker can replace the throw with a
            // job.
            throw new NotImplementedException();
        }

        // Not Implemented!!!
        public JobBase HandleOnba(OnbaContractDTO c)
        {
            throw new NotImplementedException();
        }

        // Not Implemented!!!
        public JobBase HandleInterSys(InterSysContractDTO c)
        {
            throw new NotImplementedException();
        }

        public JobBase HandleAvaloq(AvaloqContractDTO c)
        {
            return new AvaloqJob(_platformSpecificManager, c);
        }

        public JobBase HandleTORLEVEX(TORLEVEXContractDTO c)
        {
            return new TORLEVEXJob(_platformSpecificManager, c);
        }

        public JobBase HandleQuickLink(QuickLinkContractDTO c)
        {
            return new QuickLinkJob(_platformSpecificManager, c);
        }

        #endregion
        #endregion       

        /// <summary>
        /// Mirrors the 20-byte PE/COFF file header in field order. The struct uses the default
        /// sequential layout, so PtrToStructure in GetBuildDateTime maps the raw bytes onto these
        /// fields.
        /// </summary>
        private struct _IMAGE_FILE_HEADER
        {
            public ushort Machine;
            public ushort NumberOfSections;
            /// <summary>
            /// Link time in seconds since 1970-01-01 UTC, the only field GetBuildDateTime reads.
            /// </summary>
            public uint TimeDateStamp;
            public uint PointerToSymbolTable;
            public uint NumberOfSymbols;
            public ushort SizeOfOptionalHeader;
            public ushort Characteristics;
        }
    }
}
