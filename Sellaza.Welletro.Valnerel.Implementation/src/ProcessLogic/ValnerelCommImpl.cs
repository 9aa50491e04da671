/*
 * Runs the batch communication service for contracts: it starts batches, reuses or closes
 * kept-open sessions, repairs and deletes stuck batches, lists batch items, takes user input,
 * picks the sessions a contract offers and packs received files into a ZIP download. Every public
 * method that uses the database opens its own entity provider in a using block, changes entities
 * through it and commits with SaveChanges. A new batch is started only after the contract's other
 * unfinished batches have been checked. Those already Done or Failed are repaired, and any other
 * one marks the contract busy, unless ExecuteBatch can hand the work to a Finishing batch with the
 * caller's session handle. The session handle comes from the user token's hash or, lacking one,
 * from a key derived from a process-wide random token. Repair forces a batch to Failed, ends its
 * waiting or running items, moves the module's temporary log into place and reports the new state
 * through the callback provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.Implementation.Converters;
using Sellaza.Welletro.Valnerel.Implementation.Files;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    /// <summary>
    /// Uses inherited members for _valnerelHelperFactory, _helperManager, _userToken,
    /// StartUploadFile and the module call ExecuteBatchLog(this, ep, batch). No method keeps an
    /// entity provider beyond its own call, so each call works on a fresh unit of work.
    /// </summary>
    public class ValnerelCommImpl : ValnerelBaseImpl, IValnerelCommService
    {
        /// <summary>
        /// Receives warnings about wrong states and session mismatches, the trace of each repair
        /// and failures of ContinueSession and the state callback.
        /// </summary>
        private readonly ILogger _logger;

        public ValnerelCommImpl(IValnerelHelperFactory valnerelHelperFactory)
            : base(valnerelHelperFactory)
        {
            // Resolved once per instance from the factory's log manager, under this class's full
            // type name.
            _logger = valnerelHelperFactory.HelperManager.LogManager.GetLogger(typeof(ValnerelCommImpl).FullName);
        }

        #region BatchLog

        /// <summary>
        /// The empty ListResult, which carries sort, skip and take, is built on the thread pool
        /// while the provider query is set up. The task is awaited before the first Add, so the
        /// list exists when it is filled. Paging is left to BatchLogProvider.Query, so only the
        /// requested page is converted, and qr is enumerated inside the using block before the
        /// provider is disposed.
        /// </summary>
        public async Task<ListResult<BatchLogDTO>> GetBatchLogList(string sort, int skip, int take)
        {
            var lrTask = Task.Run(() => new ListResult<BatchLogDTO>(sort, skip, take));
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var qr = ep.BatchLogProvider.Query(sort, skip, take);
                await Task.WhenAll(lrTask);
                foreach (var bl in qr)
                    lrTask.Result.List.Add(ConvertFromEntity.Convert(bl));
                return lrTask.Result;
            }
        }

        /// <summary>
        /// Passes whatever BatchLogProvider.Get returns straight to the converter. FindBatchLogById
        /// below instead maps a missing record to null, so callers that must cope with an unknown
        /// id use that one.
        /// </summary>
        public async Task<BatchLogDTO> GetBatchLogById(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var findBatch = ep.BatchLogProvider.Get(batchLogId);
                return ConvertFromEntity.Convert(findBatch);
            }
        }

        public async Task<BatchLogDTO> FindBatchLogById(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var batch = ep.BatchLogProvider.Find(batchLogId);
                return (batch == null)
                           ? null
                           : ConvertFromEntity.Convert(batch);
            }
        }

        /// <summary>
        /// Ausführung des BatchLog mit Prüfung, ob keine anderen ausgeführt werden
        /// </summary>
        /// <param name="batchLog">BatchLog</param>
        /// <param name="items">Einzelaufträge, null wenn nicht benötigt</param>
        public async Task ExecuteBatchLog(BatchLogDTO batchLog, ICollection<BatchLogItemDTO> items)
        {
            // Rejects a batch id that already exists, then scans the contract's unfinished
            // batches. It then either records the new batch at once as Failed with every item
            // marked busy, or checks the contract and attaches a log file. In both cases the batch
            // and its items are stored in one commit and then handed to the module function.
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // Prüfung, ob dieser BatchLog schon existiert 
                if (ep.BatchLogProvider.Find(batchLog.Id) != null)
                    throw new Exception(StringResource.ErrorDuplicateBatch);

                // Prüfung, ob für diesen Contract ein BatchLog mit Status != Completed && Failed
                // existiert
                var findActiveBatchlog = ep.BatchLogProvider.QueryByContract(batchLog.ContractId, string.Empty, 0, int.MaxValue);

                // Lambda-Ausdruck mit softwaregesteuerten Enumerationswerten nicht erlaubt, daher workaround mit Variablen:
                string stateDone = ExecState.Done.ToString();
                string stateFailed = ExecState.Failed.ToString();

                // Keeps a batch when FinishedAt is missing or when the stored state string is
                // neither Done nor Failed. Example: a Done batch with FinishedAt set is dropped, a
                // Done batch without FinishedAt stays and is repaired below, and a Running batch
                // stays whatever its FinishedAt.
                findActiveBatchlog = findActiveBatchlog.Where(it => !it.FinishedAt.HasValue ||
                    (it.StateString != stateDone && it.StateString != stateFailed));

                // Set as soon as any listed batch is in a state other than Done or Failed. The
                // loop still runs to the end, so every Done or Failed leftover is repaired.
                // RepairBatchLog does not save, so those repairs are committed by the SaveChanges
                // further down.
                bool batchActive = false;
                foreach (var itemBatch in findActiveBatchlog)
                {
                    // A batch found that is still not Done or Failed marks the contract busy and
                    // is left as it is. A Done or Failed batch without FinishedAt is repaired.
                    if (itemBatch.State != ExecState.Done && itemBatch.State != ExecState.Failed)
                        batchActive = true;
                    else
                        await RepairBatchLog(ep, itemBatch);
                }

                // On a busy contract the new batch is not run but stored as Failed, with StartedAt
                // and FinishedAt set to the same local time. Each item gets state Done and the
                // busy message, so the refusal is visible on the stored records.
                if (batchActive)
                {
                    // Ermittlung der Zeitstempel
                    batchLog.StartedAt = DateTime.Now;
                    batchLog.FinishedAt = batchLog.StartedAt;
                    batchLog.State = ExecStateDTO.Failed;

                    if (items != null)
                        foreach (var it in items)
                        {
                            it.StartedAt = batchLog.StartedAt;
                            it.FinishedAt = batchLog.FinishedAt;
                            it.State = ItemExecStateDTO.Done;
                            it.DetailInfo = StringResource.ErrorContractBusy;
                        }
                }
                else
                {
                    // Reached only when no other batch is active. A missing contract passes this
                    // check and gives Guid.Empty as the contract id for the log upload. A contract
                    // flagged deleted throws here, before SaveChanges, so repairs made in the loop
                    // above are not committed by this call.
                    var contract = ep.ContractProvider.Find(batchLog.ContractId);
                    if (contract != null && contract.IsDeleted)
                        throw new Exception(StringResource.ErrorContractUnusable);

                    // aktuelle Logdatei als BatchLog anhängen

                    if (batchLog.LogId == Guid.Empty)
                    {
                        // When the caller supplies no LogId, a "Transfer.log" file of format TXT
                        // is started for the contract with one content byte and a size argument of
                        // 0. The Guid returned by StartUploadFile becomes the batch's LogId.
                        var fakeFileContent = new byte[] { 0 };
                        batchLog.LogId = await StartUploadFile(contract == null ? Guid.Empty : contract.Id, Guid.Empty, "Transfer.log",
                            string.Empty, "Transfer.Log", string.Empty, "TXT", false, fakeFileContent, 0);
                    }
                }

                // Enitity erstellen
                var entBatch = ConvertToEntity.Convert(batchLog, ep);

                // Items are converted into the same provider, so they are written together with
                // the batch in the single SaveChanges below.
                if (items != null)
                    foreach (var it in items)
                        ConvertToEntity.Convert(it, ep, false);

                // Set before SaveChanges, so the stored record carries the caller's token by the
                // time the module function is started.
                entBatch.LoginToken = _userToken.Token;

                // This single commit stores the new batch, its items and the changes that
                // RepairBatchLog made in the loop above.
                ep.SaveChanges();

                // Modul-Funktion aufrufen
                ExecuteBatchLog(this, ep, entBatch);
            }
        }
        #endregion

        #region BatchSession
        /// <summary>
        /// Process-wide token shared by all instances. It is created on first read and kept for the
        /// life of the process, so every caller without a user hash derives the same session handle
        /// from it.
        /// </summary>
        private static string _helperToken;

        /// <summary>
        /// Generates the token when the field is blank and reuses it afterwards. The value is 64
        /// uppercase hex characters built from the 32 bytes of two fresh GUIDs, two characters per
        /// byte because of the X2 format; for example the byte 0x0A becomes "0A".
        /// </summary>
        protected static string HelperToken
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_helperToken))
                {
                    var bytes = new StringBuilder();

                    for (int i = 0; i < 2; i++)
                        foreach (var b in Guid.NewGuid().ToByteArray())
                            bytes.Append(b.ToString("X2"));

                    _helperToken = bytes.ToString();
                }

                return _helperToken;
            }
        }

        /// <summary>
        /// Returns the user token's Hash when a token with a non-blank hash exists. Otherwise
        /// HelperToken is stretched with the helper's Rfc2898DeriveBytes over a fixed salt made
        /// from Guid.Empty's text, with 10000 iterations. The 64 derived bytes are Base64-encoded
        /// into an 88-character handle. Within one process the inputs are the same on every call,
        /// which lets the End methods find the batches that ExecuteBatch stored under this handle.
        /// </summary>
        private string CalcSessionHandle()
        {
            string handle = null;

            if (_userToken != null)
                handle = _userToken.Hash;

            if (string.IsNullOrWhiteSpace(handle))
            {
                handle = HelperToken;

                using (var pbkdf2 = _helperManager.CryptoManager.Rfc2898DeriveBytes(handle,
                    Encoding.UTF8.GetBytes(Guid.Empty.ToString()), 10000))
                {
                    handle = Convert.ToBase64String(pbkdf2.GetBytes(64));
                }
            }

            return handle;
        }

        /// <summary>
        /// Ausführung eines BatchLog, jede BatchSession hat einen SessionHandle, bewirkt, dass immer die Batches
        /// sequentiell laufen. Wenn <paramref name="keepOpen"/> aktiv ist, dann wird zusätzlich ermöglicht, dass
        /// immer nur ein Batch aktiv ist.
        /// </summary>
        /// <param name="contractId">GUID des zu verwendenden Vertrages</param>
        /// <param name="callbackUrl">Optionale URL für Callback</param>
        /// <param name="keepOpen">Wenn true, dann wird die Session für weitere Batches offen gehalten</param>
        /// <param name="items">Liste von Aufträgen, die im Batch ausgeführt werden sollen</param>
        /// <returns>GUID des BatchLog, Exception im Fehlerfall</returns>
        public async Task<Guid> ExecuteBatch(Guid contractId, string callbackUrl, bool keepOpen, ICollection<BatchLogItemDTO> items)
        {
            // Only a kept-open batch gets a session handle. With keepOpen false the handle stays
            // null, so a new batch is stored without one and the reuse test below compares against
            // null.
            string sessionHandle = null;
            if (keepOpen)
                sessionHandle = CalcSessionHandle();

            // All decisions run on one entity provider. Every item id is checked first, so a
            // duplicate item aborts before any batch is repaired or created.
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // Prüfung, ob die Aufträge schon existieren 
                if (items != null)
                    foreach (var it in items)
                        if (ep.BatchLogItemProvider.Find(it.Id) != null)
                            throw new Exception(StringResource.ErrorDuplicateBatch);

                // Prüfung, ob für diesen Contract ein BatchLog mit Status != Completed && Failed
                // existiert
                var findActiveBatchlog = ep.BatchLogProvider.QueryByContract(contractId, string.Empty, 0, int.MaxValue);

                // Lambda-Ausdruck mit softwaregesteuerten Enumerationswerten nicht erlaubt, daher workaround mit Variablen:
                string stateDone = ExecState.Done.ToString();
                string stateFailed = ExecState.Failed.ToString();

                findActiveBatchlog = findActiveBatchlog.Where(it => !it.FinishedAt.HasValue ||
                    (it.StateString != stateDone && it.StateString != stateFailed));

                // executable starts true, so a contract without unfinished batches gets a new
                // batch that is run. activeBatchLog stays null unless the loop finds a reusable
                // Finishing batch.
                bool executable = true;
                IBatchLog activeBatchLog = null;
                // Only a batch of the contract that is already Done or Failed but lacks
                // FinishedAt is repaired. Batches in any other state are tested as they are.
                foreach (var itemBatch in findActiveBatchlog)
                {
                    if (itemBatch.State == ExecState.Done || itemBatch.State == ExecState.Failed)
                    {
                        await RepairBatchLog(ep, itemBatch);
                        continue;
                    }

                    // The loop breaks once a batch is chosen, so this test only guards the passes
                    // before that. Example: the listed batches are Running, then Finishing with
                    // the caller's handle. The Running one sets executable to false, then the
                    // Finishing one is chosen, executable returns to true and the new items join
                    // that batch.
                    if (activeBatchLog == null)
                    {
                        if (itemBatch.State == ExecState.Finishing)
                        {
                            // With keepOpen false, sessionHandle is null, so a Finishing batch
                            // whose stored handle is also null matches here as well.
                            if (sessionHandle == itemBatch.SessionHandle)
                            {
                                activeBatchLog = itemBatch;
                                // Detect marks the reused batch, so the dispatch after SaveChanges
                                // resumes the open session instead of starting the module function
                                // again.
                                activeBatchLog.State = ExecState.Detect;
                                executable = true;
                                break;
                            }

                            // A Finishing batch of another session is only logged. It then falls
                            // through and blocks the contract like any other unfinished batch.
                            if (_logger != null)
                                await _logger.Warn(string.Format("SessionHandle does not match for batch[{0}]. Found[{1}], Expected[{2}]", itemBatch.Id,
                                    sessionHandle, itemBatch.SessionHandle));
                        }

                        // The continue above has already taken Done and Failed batches, so each
                        // unfinished batch that reaches this point without being reused marks the
                        // contract busy.
                        if (itemBatch.State != ExecState.Done && itemBatch.State != ExecState.Failed)
                        {
                            executable = false;
                        }
                    }
                }

                if (activeBatchLog == null)
                {
                    // With no reusable batch, a fresh one with a new id is created in state
                    // Waiting. It is linked to the contract as found, which may be null, and gets
                    // the callback URL and the session handle.
                    activeBatchLog = ep.BatchLogProvider.Create(Guid.NewGuid());
                    activeBatchLog.ProxyContract = ep.ContractProvider.Find(contractId);
                    activeBatchLog.CallbackUrl = callbackUrl;
                    // The Global\\ prefix names a Windows kernel object that is visible across
                    // sessions. The batch id followed by a second new GUID keeps the name unique
                    // per batch. Without keepOpen the field stays null.
                    activeBatchLog.IdleSemaphore = keepOpen ?
                        string.Format("Global\\{0}{1}", activeBatchLog.Id, Guid.NewGuid()) : null;
                    activeBatchLog.SessionHandle = sessionHandle;
                    activeBatchLog.State = ExecState.Waiting;
                    // A contract flagged deleted aborts here, before the log file is started and
                    // before anything is saved.
                    if (activeBatchLog.ProxyContract != null && activeBatchLog.ProxyContract.IsDeleted)
                        throw new Exception(StringResource.ErrorContractUnusable);

                    // When no log file is linked, a Transfer.log upload is started with the same
                    // arguments as in ExecuteBatchLog but with the raw contractId. The Guid it
                    // returns is looked up through FileReferenceProvider.Get and linked as the
                    // batch log.
                    if (activeBatchLog.ProxyLog == null)
                    {
                        var fakeFileContent = new byte[] { 0 };
                        activeBatchLog.ProxyLog = ep.FileReferenceProvider.Get(await StartUploadFile(contractId, Guid.Empty, "Transfer.log",
                            string.Empty, "Transfer.Log", string.Empty, "TXT", false, fakeFileContent, 0));
                    }

                    // On a busy contract the new batch is stored at once as Failed, with equal
                    // start and end times, and each item is marked Done with the busy message. The
                    // caller still gets the batch id, and the state is pushed through
                    // BatchLogStateChanged instead of running the module.
                    if (!executable)
                    {
                        // Ermittlung der Zeitstempel
                        activeBatchLog.StartedAt = DateTime.Now;
                        activeBatchLog.FinishedAt = activeBatchLog.StartedAt;
                        activeBatchLog.State = ExecState.Failed;

                        if (items != null)
                            foreach (var it in items)
                            {
                                it.StartedAt = activeBatchLog.StartedAt;
                                it.FinishedAt = activeBatchLog.FinishedAt;
                                it.State = ItemExecStateDTO.Done;
                                it.DetailInfo = StringResource.ErrorContractBusy;
                            }
                    }
                }

                // Covers the reused Finishing batch, which skipped the deletion check made for new
                // batches. For a new batch it reads the same contract a second time.
                if (executable)
                {
                    var contract = ep.ContractProvider.Find(contractId);
                    if (contract != null && contract.IsDeleted)
                        throw new Exception(StringResource.ErrorContractUnusable);
                }

                // Items join the chosen batch, new or reused, through BatchLogId before
                // conversion. On a busy contract they join the new Failed batch.
                if (items != null)
                    foreach (var it in items)
                    {
                        it.BatchLogId = activeBatchLog.Id;
                        ConvertToEntity.Convert(it, ep, false);
                    }

                // Only a batch that will run or be resumed gets the caller's login token. The
                // Failed batch of a busy contract is stored without it.
                if (executable)
                {
                    activeBatchLog.LoginToken = _userToken.Token;
                }

                // One commit for the repaired batches, the new or reused batch and all items. It
                // happens before any callback or module call below.
                ep.SaveChanges();

                if (executable)
                {
                    // A reused session is resumed through ContinueSession(Detect) when a callback
                    // provider is set. A failure there is only logged, and the reused batch id is
                    // still returned.
                    if (activeBatchLog.State == ExecState.Detect)
                    {
                        // continue the open session
                        try
                        {
                            if (_valnerelHelperFactory.ValnerelCallbackSvcProvider != null)
                            {
                                _valnerelHelperFactory.ValnerelCallbackSvcProvider.ContinueSession(ExecStateDTO.Detect);
                            }
                        }
                        catch (Exception ex)
                        {
                            await _logger.ErrorException("Cannot call ContinueSession", ex);
                        }
                    }
                    else
                    {
                        // Modul-Funktion aufrufen
                        ExecuteBatchLog(this, ep, activeBatchLog);
                    }
                }
                else
                {
                    // Aufruf der Callback-Funktion
                    await BatchLogStateChanged(ep, ConvertFromEntity.Convert(activeBatchLog));
                }

                // Every path that does not throw returns the new or reused batch id, including the
                // busy path, where the batch was stored as Failed.
                return activeBatchLog.Id;
            }
        }

        /// <summary>
        /// Closes one kept-open batch. Only a batch in Finishing moves to Closed; any other state
        /// is logged with the wrong-state message and left as it is. After the new state is saved,
        /// ContinueSession(Closed) is signalled when a callback provider exists, and its failure is
        /// logged, not thrown.
        /// </summary>
        public async Task EndBatchlog(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var batchLog = ep.BatchLogProvider.Get(batchLogId);
                if (batchLog.State != ExecState.Finishing)
                {
                    await _logger.Warn(string.Format(StringResource.ErrorWrongState, batchLog.State,
                        ExecState.Finishing));
                    return;
                }
                batchLog.State = ExecState.Closed;
                ep.SaveChanges();

                // close the open session
                try
                {
                    if (_valnerelHelperFactory.ValnerelCallbackSvcProvider != null)
                    {
                        _valnerelHelperFactory.ValnerelCallbackSvcProvider.ContinueSession(ExecStateDTO.Closed);
                    }
                }
                catch (Exception ex)
                {
                    await _logger.ErrorException("Cannot call ContinueSession", ex);
                }
            }
        }

        /// <summary>
        /// Closes the caller's open batches at one bank. The handle from CalcSessionHandle selects
        /// the caller's batches, those whose contract has another BankId are skipped, and only
        /// Running, WaitForMetaXChange or Finishing ones become Closed. Example: the handle has a
        /// Running batch at the bank, a Finishing batch at another bank and a Done batch at the
        /// bank. Only the first is closed, and one ContinueSession(Closed) call follows.
        /// </summary>
        public async Task EndBatchlogs(string bankId)
        {
            var sessionHandle = CalcSessionHandle();
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var findBatchs = ep.BatchLogProvider.QueryBySessionHandle(sessionHandle, string.Empty, 0, int.MaxValue);

                // Gains one entry per closed batch, and its length sets how many
                // ContinueSession(Closed) calls follow.
                var sessionDelete = new List<string>();
                foreach (var itemBatch in findBatchs)
                {
                    if (itemBatch.ProxyContract.BankId != bankId)
                        continue;

                    switch (itemBatch.State)
                    {
                        case ExecState.Running:
                        case ExecState.WaitForMetaXChange:
                        case ExecState.Finishing:
                            break;
                        default:
                            continue;
                    }

                    itemBatch.State = ExecState.Closed;
                    sessionDelete.Add(itemBatch.IdleSemaphore);
                }
                // All state changes are committed first, so the close signals go out only for
                // batches already stored as Closed. A failing signal is logged and the remaining
                // signals are still sent.
                ep.SaveChanges();

                foreach (var sem in sessionDelete)
                {
                    // close the open session
                    try
                    {
                        if (_valnerelHelperFactory.ValnerelCallbackSvcProvider != null)
                        {
                            _valnerelHelperFactory.ValnerelCallbackSvcProvider.ContinueSession(ExecStateDTO.Closed);
                        }
                    }
                    catch (Exception ex)
                    {
                        await _logger.ErrorException("Cannot call ContinueSession", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Works like EndBatchlogs without the bank filter. Every Running, WaitForMetaXChange or
        /// Finishing batch under the caller's session handle is closed, saved and then signalled
        /// once with ContinueSession(Closed).
        /// </summary>
        public async Task EndAllBatchlogs()
        {
            var sessionHandle = CalcSessionHandle();
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var findBatchs = ep.BatchLogProvider.QueryBySessionHandle(sessionHandle, string.Empty, 0, int.MaxValue);

                var sessionDelete = new List<string>();
                foreach (var itemBatch in findBatchs)
                {
                    switch (itemBatch.State)
                    {
                        case ExecState.Running:
                        case ExecState.WaitForMetaXChange:
                        case ExecState.Finishing:
                            break;
                        default:
                            continue;
                    }

                    itemBatch.State = ExecState.Closed;
                    sessionDelete.Add(itemBatch.IdleSemaphore);
                }
                ep.SaveChanges();

                foreach (var sem in sessionDelete)
                {
                    // close the open session
                    try
                    {
                        if (_valnerelHelperFactory.ValnerelCallbackSvcProvider != null)
                        {
                            _valnerelHelperFactory.ValnerelCallbackSvcProvider.ContinueSession(ExecStateDTO.Closed);
                        }
                    }
                    catch (Exception ex)
                    {
                        await _logger.ErrorException("Cannot call ContinueSession", ex);
                    }
                }
            }
        }
        #endregion

        #region BatchLog Delete/Repair

        /// <summary>
        /// Removes a batch and its files. For each item, every attached file is removed from
        /// storage and its attachment record deleted. Then the batch's own log file is removed and
        /// the batch record deleted, and one SaveChanges commits the deletes.
        /// </summary>
        public async Task DeleteBatchLog(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var batch = ep.BatchLogProvider.Get(batchLogId);
                // ToList fixes each result set before the loop starts deleting, so no delete runs
                // while the query is still being read.
                foreach (var item in ep.BatchLogItemProvider.QueryByBatchLogId(batch.Id).ToList())
                {
                    foreach (var attach in ep.AttachedFileProvider.QueryByParentId(item.Id).ToList())
                    {
                        FileRemover.DeleteFile(_helperManager, attach.ProxyFileRef);
                        ep.AttachedFileProvider.Delete(attach.Id);
                    }
                }

                FileRemover.DeleteFile(_helperManager, batch.ProxyLog);

                ep.BatchLogProvider.Delete(batch.Id);
                ep.SaveChanges();
            }
        }

        /// <summary>
        /// Leaves a Done or Failed batch alone when none of its items is still Waiting or Running.
        /// Every other batch is repaired and saved. Example: a Failed batch with one Running item
        /// is repaired and that item set to Done, while a Running batch is repaired whatever its
        /// items' states.
        /// </summary>
        public async Task RepairBatchLog(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var batch = ep.BatchLogProvider.Get(batchLogId);
                if (batch.State == ExecState.Done || batch.State == ExecState.Failed)
                {
                    bool finished = true;
                    foreach (var item in ep.BatchLogItemProvider.QueryByBatchLogId(batch.Id))
                    {
                        if (item.State == ItemExecState.Waiting || item.State == ItemExecState.Running)
                        {
                            finished = false;
                            break;
                        }
                    }

                    if (finished)
                        return;
                }

                await RepairBatchLog(ep, batch);
                ep.SaveChanges();
            }
        }

        /// <summary>
        /// Repairs every batch, across all contracts, whose stored state string is neither Done nor
        /// Failed. Unlike the scans in ExecuteBatchLog and ExecuteBatch, this one does not pick up
        /// a Done or Failed batch that lacks FinishedAt. The changes are committed once after all
        /// repairs, by which time each repair's callback has already been sent.
        /// </summary>
        public async Task RepairAllBatchLogs()
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var findActiveBatchlog = ep.BatchLogProvider.Query("", 0, int.MaxValue);

                // Lambda-Ausdruck mit softwaregesteuerten Enumerationswerten nicht erlaubt, daher workaround mit Variablen:
                string stateDone = ExecState.Done.ToString();
                string stateFailed = ExecState.Failed.ToString();

                findActiveBatchlog = findActiveBatchlog.Where(it => it.StateString != stateDone &&
                    it.StateString != stateFailed);

                foreach (var itemBatch in findActiveBatchlog)
                {
                    await RepairBatchLog(ep, itemBatch);
                }

                ep.SaveChanges();
            }
        }

        /// <summary>
        /// Forces a batch into a final Failed state on the caller's provider and leaves the commit
        /// to the caller. The current state and timestamps are logged first, so the log keeps the
        /// values from before they are overwritten.
        /// </summary>
        private async Task RepairBatchLog(IEntityProvider entityProvider, IBatchLog batch)
        {
            await _logger.Info("Cleanup needed after communication", batch.Id.ToString());
            await _logger.Info(string.Format("BatchLog state: {0}", batch.State));
            await _logger.Info(string.Format("BatchLog start: {0}",
                (batch.StartedAt.HasValue) ? batch.StartedAt.Value.ToString("s") : "Null"));
            await _logger.Info(string.Format("BatchLog end: {0}",
                (batch.FinishedAt.HasValue) ? batch.FinishedAt.Value.ToString("s") : "Null"));

            // FinishedAt becomes now, and a missing StartedAt takes the same value, so a batch
            // that never started ends with zero duration.
            batch.State = ExecState.Failed;
            batch.FinishedAt = DateTime.Now;
            if (!batch.StartedAt.HasValue)
                batch.StartedAt = batch.FinishedAt;
            // Items still Waiting or Running become Done. An item without FinishedAt gets the
            // batch's FinishedAt, and an item without StartedAt gets its own end time, so every
            // item ends with both times set. Example: an item with StartedAt 10:00 and no
            // FinishedAt keeps 10:00 and gets the batch's end time.
            foreach (var item in entityProvider.BatchLogItemProvider.QueryByBatchLogId(batch.Id))
            {
                if (item.State == ItemExecState.Waiting || item.State == ItemExecState.Running)
                    item.State = ItemExecState.Done;
                if (item.FinishedAt == null)
                    item.FinishedAt = batch.FinishedAt;
                if (item.StartedAt == null)
                    item.StartedAt = item.FinishedAt;
            }

            // The module's temporary log is named "VALNEREL-NG-Modul.Log.{batchId}.Txt". When it exists
            // it replaces the stored batch log file at
            // VALNERELStaticBinDir/SubDir/"{Id:N}.{OriginalName}" and is then deleted.
            var logDir = "VALNEREL-NG-Modul.Log." + batch.Id + ".Txt";
            // The temporary log is moved only when it exists. Without it, the stored batch log
            // file stays as it is.
            if (await _helperManager.FileManager.Exists(logDir, true))
            {
                var staticBinDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticBinDir"];
                // A missing VALNERELStaticBinDir setting is logged as an exception and the copy is
                // skipped, so the temporary log stays in place. The repair still goes on to the
                // callback.
                if (staticBinDir == null)
                {
                    await _logger.Exception(new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir")));
                }
                else
                {
                    var destDir = System.IO.Path.Combine(staticBinDir.ToString(), batch.ProxyLog.SubDir);

                    // Creates the target folder under the static bin dir when it is missing, so
                    // the copy does not depend on SubDir already existing.
                    if (!(await _helperManager.FolderManager.Exists(destDir)))
                    {
                        await _helperManager.FolderManager.CreateFolder(destDir);
                    }

                    var newLogFileName = string.Format("{0}.{1}", batch.ProxyLog.Id.ToString("N"), batch.ProxyLog.OriginalName);

                    var newLogFile = System.IO.Path.Combine(destDir, newLogFileName);
                    // The new file is created and the temporary log copied into it. The using
                    // blocks close both streams before DeleteFile runs, so the source is no longer
                    // open when it is removed.
                    using (var nstream = await _helperManager.FileManager.CreateFile(newLogFile, true))
                    using (var ostream = await _helperManager.FileManager.OpenFile(logDir))
                    {
                        ostream.CopyTo(nstream);
                    }
                    await _helperManager.FileManager.DeleteFile(logDir);
                }
            }
            // The scheduler is told of the repaired state through BatchLogStateChanged, using a
            // DTO made from the entity as changed above. A failing callback is logged there and
            // does not stop the repair.
            await _logger.Info("Perform callback to Scheduler", batch.Id.ToString());
            var convBatch = ConvertFromEntity.Convert(batch);
            await BatchLogStateChanged(entityProvider, convBatch);
        }

        /// <summary>
        /// Reports a batch state to the callback service with the DTOs of all its items, each
        /// converted with the attached-file provider, and with the caller's login token. Any
        /// exception, whether from reading the items or from the call itself, is logged as fatal
        /// and not rethrown, so callers carry on.
        /// </summary>
        protected async Task BatchLogStateChanged(IEntityProvider entityProvider, BatchLogDTO batch)
        {
            try
            {
                var itemList = new List<BatchLogItemDTO>();
                foreach (var item in entityProvider.BatchLogItemProvider.QueryByBatchLogId(batch.Id))
                    itemList.Add(ConvertFromEntity.Convert(item, entityProvider.AttachedFileProvider));
                await _valnerelHelperFactory.ValnerelCallbackSvcProvider.BatchLogStateChanged(batch, itemList, _userToken.Token);
            }
            catch (Exception ex)
            {
                _logger.FatalException("", ex);
            }
        }
        #endregion

        #region BatchLogItem
        public async Task<ListResult<BatchLogItemDTO>> GetBatchLogItemList(DateTime? from, DateTime? to, string sort, int skip, int take)
        {
            // The result list is created on the pool while the query is built, and awaited before
            // it is filled. The from and to filters are applied before skip and take.
            var lrTask = Task.Run(() => new ListResult<BatchLogItemDTO>());

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // The provider query is sorted but unpaged. The date filters come first and Skip
                // and Take last, so paging counts only items in range. Example: skip 20 and take
                // 10 with from and to set yields the 21st to 30th item whose CreatedAt lies within
                // the inclusive range.
                var qr = ep.BatchLogItemProvider.Query(sort, 0, int.MaxValue);
                if (from.HasValue)
                {
                    qr = qr.Where(it => it.CreatedAt >= from.Value);
                }

                if (to.HasValue)
                {
                    qr = qr.Where(it => it.CreatedAt <= to.Value);
                }

                qr = qr.Skip(skip).Take(take);

                await Task.WhenAll(lrTask);
                foreach (var bl in qr)
                    lrTask.Result.List.Add(ConvertFromEntity.Convert(bl, ep.AttachedFileProvider));
                return lrTask.Result;
            }
        }

        public async Task<ListResult<BatchLogItemDTO>> GetBatchLogItemListByBatchLog(Guid batchLogId)
        {
            var lrTask = Task.Run(() => new ListResult<BatchLogItemDTO>());

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // Returns all items of the batch ordered by Sequence, each converted with the
                // attached-file provider, without paging.
                var qr = ep.BatchLogItemProvider.QueryByBatchLogId(batchLogId);
                qr = qr.OrderBy(it => it.Sequence);

                await Task.WhenAll(lrTask);
                foreach (var bl in qr)
                    lrTask.Result.List.Add(ConvertFromEntity.Convert(bl, ep.AttachedFileProvider));
                return lrTask.Result;
            }
        }

        public async Task<BatchLogItemDTO> GetBatchLogItemById(Guid batchLogItemId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // As in GetBatchLogById, Get's result goes to the converter without a null check.
                // The converter also receives the attached-file provider.
                var item = ep.BatchLogItemProvider.Get(batchLogItemId);
                return ConvertFromEntity.Convert(item, ep.AttachedFileProvider);
            }
        }
        #endregion

        #region MX

        public async Task<MetaXchangeDTO> GetUserInput(Guid batchLogId)
        {
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // Returns the batch's first MetaXchange record. LINQ First throws
                // InvalidOperationException when the batch has none.
                return ConvertFromEntity.Convert(ep.MetaXchangeProvider.QueryByBatchLog(batchLogId).First());
            }
        }

        public async Task<bool> SaveUserInput(Guid batchLogId, MetaXchangeDTO mx)
        {
            // The meta page is validated before the database is touched, so invalid input fails
            // without reading the batch.
            MetaDataValidator.Validate(mx.MetaPage);
            // When the button group has no chosen value yet, the first item flagged IsSelected
            // becomes Data; with none selected, Data stays null. Example: items A (not selected),
            // B (selected) and C (selected) give Data = B.
            if (mx.Buttons != null && mx.Buttons.Data == null && mx.Buttons.Items != null)
            {
                foreach (var it in mx.Buttons.Items)
                {
                    if (it.IsSelected)
                    {
                        mx.Buttons.Data = it;
                        break;
                    }
                }
            }
            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // prüfen ob zu speichernes MX auf richtigen Status
                // gelesen wird (ansonsten wurde dazwischengespeichert)
                var batch = ep.BatchLogProvider.Get(batchLogId);
                // A batch in any other state is not changed. The found and expected states are
                // logged and false goes back to the caller.
                if (batch.State != ExecState.WaitForMetaXChange)
                {
                    await _logger.Warn(string.Format(StringResource.ErrorWrongState, batch.State, ExecState.WaitForMetaXChange));
                    return false;
                }

                // Save to Table
                ConvertToEntity.Convert(mx, ep, batchLogId);
                // The input is committed before the callback provider's SaveUserInput runs. A
                // missing provider only skips that notification, and true is returned once the
                // save has succeeded.
                ep.SaveChanges();

                if (_valnerelHelperFactory.ValnerelCallbackSvcProvider != null)
                {
                    _valnerelHelperFactory.ValnerelCallbackSvcProvider.SaveUserInput();
                }
            }
            return true;
        }
        #endregion

        #region Session
        /// <summary>
        /// Builds the contract's payment sessions in a fixed order chosen by isExpress and
        /// isSalary. DEGPI and DGZPI are offered only for exactly one payment. Each AddSession call
        /// adds at most one active, allowed session of its type, so types the contract lacks are
        /// skipped and the rest keep the call order. Example: express and salary with two payments,
        /// where only DETAZV and DGVAA are active and allowed, gives [DETAZV, DGVAA].
        /// </summary>
        public async Task<ListResult<SessionDTO>> GetSendPaymentSessions(Guid contractId, bool isExpress, bool isSalary, int numberOfPayments, decimal totalAmount)
        {
            ListResult<SessionDTO> result = null;
            ConfigProvider cfg = null;

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // The result list and the ConfigProvider are created on the pool while the
                // sessions are read. The await below ensures both exist before AddSession uses
                // them.
                var create = Task.Run(() =>
                {
                    result = new ListResult<SessionDTO>();
                    cfg = new ConfigProvider(_helperManager);
                });

                // ToList loads the contract's sessions once, so each AddSession below searches
                // this in-memory collection.
                var cSessions = ep.SessionProvider.QueryByContract(contractId).ToList();

                await Task.WhenAll(create);

                // Salary lists put DETAZV and DEGAZ ahead of the rest, DETAZV first when express
                // and DEGAZ first otherwise. Without salary, DEGAZ comes last in the express list,
                // and DEGAZ then DETAZV close the normal list. The single-payment pair comes as
                // DEGPI, DGZPI when express and as DGZPI, DEGPI otherwise.
                if (isExpress)
                {
                    if (isSalary)
                    {
                        // order is important for Java, because method returns stvp if salary is true
                        AddSession(cSessions, SessionType.SendPaymentDETAZV, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDEGAZ, cfg, ref result);
                        if (numberOfPayments == 1)
                        {
                            AddSession(cSessions, SessionType.SendPaymentDEGPI, cfg, ref result);
                            AddSession(cSessions, SessionType.SendPaymentDGZPI, cfg, ref result);
                        }
                        AddSession(cSessions, SessionType.SendPaymentDETZF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVAA, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPP, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentCE, cfg, ref result);
                    }
                    else
                    {
                        if (numberOfPayments == 1)
                        {
                            AddSession(cSessions, SessionType.SendPaymentDEGPI, cfg, ref result);
                            AddSession(cSessions, SessionType.SendPaymentDGZPI, cfg, ref result);
                        }
                        AddSession(cSessions, SessionType.SendPaymentDETZF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDETAZV, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVAA, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPP, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentCE, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDEGAZ, cfg, ref result);
                    }
                }
                else
                {
                    // order is important for Java, because method returns stvp if salary is true
                    if (isSalary)
                    {
                        AddSession(cSessions, SessionType.SendPaymentDEGAZ, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDETAZV, cfg, ref result);
                        if (numberOfPayments == 1)
                        {
                            AddSession(cSessions, SessionType.SendPaymentDGZPI, cfg, ref result);
                            AddSession(cSessions, SessionType.SendPaymentDEGPI, cfg, ref result);
                        }
                        AddSession(cSessions, SessionType.SendPaymentDGVAA, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPP, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentCE, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDETZF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFPI, cfg, ref result);
                    }
                    else
                    {
                        if (numberOfPayments == 1)
                        {
                            AddSession(cSessions, SessionType.SendPaymentDGZPI, cfg, ref result);
                            AddSession(cSessions, SessionType.SendPaymentDEGPI, cfg, ref result);
                        }
                        AddSession(cSessions, SessionType.SendPaymentDGVAA, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGVVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPP, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGZPF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentCE, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDETZF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFVF, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDGFPI, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDEGAZ, cfg, ref result);
                        AddSession(cSessions, SessionType.SendPaymentDETAZV, cfg, ref result);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Unlike the payment list, the order here is the order in which the provider returns the
        /// contract's sessions. Every active, allowed session whose type is in the send-data list
        /// below is added, so several sessions of one type are all listed.
        /// </summary>
        public async Task<ListResult<SessionDTO>> GetSendDataSessions(Guid contractId)
        {
            ListResult<SessionDTO> result = null;
            ConfigProvider cfg = null;

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // Uses the same pattern as in GetSendPaymentSessions: the list and the config are
                // built on the pool and awaited before use.
                var create = Task.Run(() =>
                {
                    result = new ListResult<SessionDTO>();
                    cfg = new ConfigProvider(_helperManager);
                });

                var cSessions = ep.SessionProvider.QueryByContract(contractId).ToList();

                await Task.WhenAll(create);

                foreach (var s in cSessions)
                {
                    if (!s.IsAllowed || !s.IsActive)
                        continue;

                    // Types not listed fall to default and are skipped by continue. A listed type
                    // breaks out of the switch and reaches the Add below.
                    switch (s.Type)
                    {
                        case SessionType.SendDataDTAUS:
                        case SessionType.SendDataDTAZV:
                        case SessionType.SendDataDTAUS_XML:
                        case SessionType.SendDataPAYMEXPORTColl:
                        case SessionType.SendDataPAYMEXPORTTaxBipot:
                        case SessionType.SendDataPAYMEXPORTTaxBiprot:
                        case SessionType.SendDataPAYMEXPORTTaxSideEffect:
                        case SessionType.SendDataPAYMEXPORTSEPACT:
                        case SessionType.SendDataPAYMEXPORTSEPBIPOT:
                        case SessionType.SendDataPAYMEXPORTSEPBIPROT:
                        case SessionType.SendDataPAYMEXPORTSEPDD:
                        case SessionType.SendDataPAYMEXPORTSEPTAXBIPOT:
                        case SessionType.SendDataPAYMEXPORTSEPTAXBIPROT:
                        case SessionType.SendDataPAYMEXPORTSEPTAXSideEffect:
                        case SessionType.SendDataSWIFTMT102:
                        case SessionType.SendDataSWIFTMT103:
                        case SessionType.SendDataPexCHTAItems:
                        case SessionType.SendDataJCON:
                        case SessionType.SendDataIPEXEDERECHNUNG:
                            break;
                        default:
                            continue;
                    }

                    result.List.Add(ConvertFromEntity.Convert(s, cfg));
                }

                return result;
            }
        }

        /// <summary>
        /// Filters like GetSendDataSessions, but with the receive-data types. Every active, allowed
        /// session of a listed type is added, in the order the provider returns them.
        /// </summary>
        public async Task<ListResult<SessionDTO>> GetReceiveDataSessions(Guid contractId)
        {
            ListResult<SessionDTO> result = null;
            ConfigProvider cfg = null;

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                var create = Task.Run(() =>
                {
                    result = new ListResult<SessionDTO>();
                    cfg = new ConfigProvider(_helperManager);
                });

                var cSessions = ep.SessionProvider.QueryByContract(contractId).ToList();

                await Task.WhenAll(create);

                foreach (var s in cSessions)
                {
                    if (!s.IsAllowed || !s.IsActive)
                        continue;

                    // Types not listed go to default and are skipped by continue. A listed type
                    // breaks out of the switch and is converted with the shared config.
                    switch (s.Type)
                    {
                        case SessionType.ReceiveDataAusfuehrungsanzeige:
                        case SessionType.ReceiveDataBankUpdateListDSV:
                        case SessionType.ReceiveDataBankUpdateListGZD:
                        case SessionType.ReceiveDataBankUpdateListSEPA:
                        case SessionType.ReceiveDataBestand:
                        case SessionType.ReceiveDataCAMUTListException:
                        case SessionType.ReceiveDataCAMUTListFull:
                        case SessionType.ReceiveDataCAMUTListRegister:
                        case SessionType.ReceiveDataCAMUTListStatus:
                        case SessionType.ReceiveDataCAMUTListUpdate:
                        case SessionType.ReceiveDataCMORT:
                        case SessionType.ReceiveDataColl:
                        case SessionType.ReceiveDataCONTRLEdiFact:
                        case SessionType.ReceiveDataCONTRLSwift:
                        case SessionType.ReceiveDataDetailavisMT940:
                        case SessionType.ReceiveDataDisposerfassung:
                        case SessionType.ReceiveDataEBICS_A_X_HISTORY_TRANSACTION_SWIFT:
                        case SessionType.ReceiveDataEbicsUnterschrift:
                        case SessionType.ReceiveDataEBKS01SWIFT:
                        case SessionType.ReceiveDataEBKS03SWIFTFIN:
                        case SessionType.ReceiveDataECP:
                        case SessionType.ReceiveDataEdifactPayment:
                        case SessionType.ReceiveDataEdifactPaymul:
                        case SessionType.ReceiveDataEdifactStatement:
                        case SessionType.ReceiveDataEESD:
                        case SessionType.ReceiveDataIRSF:
                        case SessionType.ReceiveDataIRST:
                        case SessionType.ReceiveDataISINBestand:
                        case SessionType.ReceiveDataISINBestandDepot:
                        case SessionType.ReceiveDataISINBestandWA:
                        case SessionType.ReceiveDataOPT04BVR:
                        case SessionType.ReceiveDataOutOfCollection:
                        case SessionType.ReceiveDataSEPALastschift:
                        case SessionType.ReceiveDataSEPALastschriftReturn:
                        case SessionType.ReceiveDataSEPAuberweisung:
                        case SessionType.ReceiveDataSEPAUnterschriften:
                        case SessionType.ReceiveDataSTAT1:
                        case SessionType.ReceiveDataSUEBIKARTEN:
                        case SessionType.ReceiveDataSUSR:
                        case SessionType.ReceiveDataTASF:
                        case SessionType.ReceiveDataTAUS:
                        case SessionType.ReceiveDataUEBLEIST:
                        case SessionType.ReceiveDataUmsatzavisMT942:
                        case SessionType.ReceiveDataWPT07:
                        case SessionType.ReceiveDataWPT11:
                        case SessionType.ReceiveDataWPT13:
                        case SessionType.ReceiveDataWPT15:
                        case SessionType.ReceiveDataWPT16:
                        case SessionType.ReceiveDataWPT19:
                        case SessionType.ReceiveDataWPT20:
                        case SessionType.ReceiveDataWPT21:
                        case SessionType.ReceiveDataWPT22:
                        case SessionType.ReceiveDataWPT28:
                        case SessionType.ReceiveDataWPT29:
                        case SessionType.ReceiveDataWPT31:
                        case SessionType.ReceiveDataWPT32:
                        case SessionType.ReceiveDataWPT33:
                        case SessionType.ReceiveDataWPT34:
                        case SessionType.ReceiveDataWPT35:
                        case SessionType.ReceiveDataWPT40:
                        case SessionType.ReceiveDataWPT41:
                        case SessionType.ReceiveDataWPT43:
                        case SessionType.ReceiveDataWPT44:
                        case SessionType.ReceiveDataWPT46:
                        case SessionType.ReceiveDataWPT47:
                        case SessionType.ReceiveDataWPT51:
                        case SessionType.ReceiveDataWPT55:
                        case SessionType.ReceiveDataWPT56:
                        case SessionType.ReceiveDataWPT60:
                        case SessionType.ReceiveDataWPT61:
                        case SessionType.ReceiveDataWPT63:
                        case SessionType.ReceiveDataWPT64:
                        case SessionType.ReceiveDataWPT65:
                        case SessionType.ReceiveDataWPT66:
                        case SessionType.ReceiveDataWPT68:
                        case SessionType.ReceiveDataWPT70:
                        case SessionType.ReceiveDataZETA:
                            break;
                        default:
                            continue;
                    }

                    result.List.Add(ConvertFromEntity.Convert(s, cfg));
                }

                return result;
            }
        }

        /// <summary>
        /// Adds the first session in the contract list that has the given type and is both active
        /// and allowed. When several match, only the first in list order is used; when none does,
        /// result is left unchanged.
        /// </summary>
        private void AddSession(ICollection<ISession> contractSessions, SessionType type, IConfigProvider cfg, ref ListResult<SessionDTO> result)
        {
            var session = contractSessions.FirstOrDefault(it => it.Type == type && it.IsActive && it.IsAllowed);
            if (session == null)
                return;

            result.List.Add(ConvertFromEntity.Convert(session, cfg));
        }
        #endregion

        #region Payload  

        /// <summary>
        /// Packs the files attached to the given batch items, and the files attached to those
        /// files, into one ZIP under the static data dir, with a Content.xml index of their
        /// FileInfoDTOs. A null list yields null. A list whose items have no qualifying files also
        /// yields null, after the archive file is deleted.
        /// </summary>
        public async Task<FileInfoDTO> GetReceivedData(List<Guid> batchItems)
        {
            if (batchItems == null)
                return null;

            FileInfoDTO result = null;
            // A missing VALNEREL StaticDataDir setting throws before any file is created. The
            // setting is an object and is turned into a path with ToString.
            var basePath = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (basePath == null)
            {
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            }

            using (var ep = _valnerelHelperFactory.GetEntityProvider())
            {
                // This file reference describes the archive and is committed by SaveChanges only
                // when at least one file was packed. Every archive goes into the same fixed
                // subfolder named from Guid.Empty, and its own id keeps the file name unique.
                var fileRef = ep.FileReferenceProvider.Create(Guid.NewGuid());
                fileRef.Format = "ZIP";
                fileRef.OriginalName = "Download.zip";
                fileRef.SubDir = Guid.Empty.ToString("N");

                var tempDir = System.IO.Path.Combine(basePath.ToString(), fileRef.SubDir);

                if (!(await _helperManager.FolderManager.Exists(tempDir)))
                {
                    await _helperManager.FolderManager.CreateFolder(tempDir);
                }

                // The stored name is "{Id:N}.Download.zip", following the "{Id:N}.{OriginalName}"
                // pattern that AppendFiles reads and that the repair log move writes.
                var newName = string.Format("{0}.{1}", fileRef.Id.ToString("N"), fileRef.OriginalName);
                var newFile = System.IO.Path.Combine(tempDir, newName);


                var content = new List<FileInfoDTO>();
                using (var fileStream = await _helperManager.FileManager.CreateFile(newFile, true))
                {
                    // leaveOpen true keeps fileStream usable after the archive is disposed, which
                    // writes the archive's central directory. The size and checksum below are
                    // therefore taken from the finished archive.
                    using (var zip = new ZipArchive(fileStream, ZipArchiveMode.Create, true))
                    {

                        foreach (var batchlog in batchItems)
                        {
                            var batch = ep.BatchLogItemProvider.Get(batchlog);
                            // Item types whose name starts with "In" get DateTime.MinValue, so all
                            // their attachments qualify. For other types, only files created at or
                            // after the item's StartedAt are taken.
                            var dtCheck = !batch.Type.ToString().StartsWith("In") ? batch.StartedAt.Value : DateTime.MinValue;

                            await AppendFiles(batchlog, dtCheck, zip, content, ep, basePath);
                        }


                        // The index entry is written after all file entries, so it lists every
                        // FileInfoDTO added by AppendFiles, in the order the files were packed.
                        var zipFile = zip.CreateEntry("Content.xml", CompressionLevel.Fastest);
                        var ser = new DataContractSerializer(typeof(List<FileInfoDTO>));
                        {
                            using (var stream = zipFile.Open())
                            {
                                ser.WriteObject(stream, content);
                            }
                        }

                    }
                    // Once the archive is disposed, the stream position equals the archive's byte
                    // length, which is stored as OriginalFileSize. The stream is then rewound so
                    // that MD5 covers the whole file.
                    fileRef.OriginalFileSize = (int)fileStream.Position;
                    fileRef.OriginalLastModified = DateTime.Now;

                    fileStream.Position = 0;
                    using (var md5 = _helperManager.CryptoManager.Md5())
                    {
                        // The hash bytes become lowercase hex without separators. Example:
                        // BitConverter gives "AB-01-FF", which ends up as "ab01ff".
                        fileRef.CheckSum = BitConverter.ToString(md5.ComputeHash(fileStream)).Replace("-", "").ToLower();
                    }
                }




                // An empty content list means no file was packed. The archive file is then
                // deleted, nothing is saved and null is returned.
                if (content.Any())
                {
                    ep.SaveChanges();
                    result = ConvertFromEntity.Convert(fileRef);
                }
                else
                {
                    await _helperManager.FileManager.DeleteFile(newFile);
                }
            }

            return result;
        }


        /// <summary>
        /// Walks attachments depth first. Each qualifying file under parent is written as a ZIP
        /// entry and listed in content, and its own attachments are appended right after it, with
        /// the same date bound at every level. Example: item, then file A, then file A1 attached to
        /// A, gives entries A and then A1.
        /// </summary>
        private async Task AppendFiles(Guid parent, DateTime dtCheck, ZipArchive zip, List<FileInfoDTO> content
                , IEntityProvider entityProvider, object basePath)
        {
            // Takes only attachments whose file reference was created at or after dtCheck.
            var attachs = from fr in entityProvider.AttachedFileProvider.QueryByParentId(parent)
              where fr.ProxyFileRef.CreatedAt >= dtCheck
              select fr;
            foreach (var attach in attachs)
            {
                var newName = string.Format("{0}.{1}", attach.ProxyFileRef.Id.ToString("N"),
                                            attach.ProxyFileRef.OriginalName);

                // Secured files are written from their Data bytes. Other files are read from
                // basePath/SubDir/"{Id:N}.{OriginalName}", the naming used for stored files
                // elsewhere in this class.
                var protectedAttach = attach.ProxyFileRef as ISecuredFile;
                if (protectedAttach != null)
                {
                    //SecuredFile already in Database
                    using (var zipstream = zip.CreateEntry(newName, CompressionLevel.Fastest).Open())
                    {
                        var byteCache = protectedAttach.Data;
                        zipstream.Write(byteCache, 0, byteCache.Length);
                    }
                }
                else
                {
                    var fileAttach = System.IO.Path.Combine(basePath.ToString(), attach.ProxyFileRef.SubDir, newName);

                    using (var srcstream = await _helperManager.FileManager.OpenFile(fileAttach))
                    using (var zipstream = zip.CreateEntry(newName, CompressionLevel.Fastest).Open())
                    {
                        srcstream.CopyTo(zipstream);
                    }
                }

                content.Add(ConvertFromEntity.Convert(attach.ProxyFileRef));

                // The recursion uses the attached file's id as the new parent. It ends at a file
                // that has no attachments passing the date check.
                await AppendFiles(attach.ProxyFileRef.Id, dtCheck, zip, content, entityProvider, basePath);
            }
        }
        #endregion
    }
}
