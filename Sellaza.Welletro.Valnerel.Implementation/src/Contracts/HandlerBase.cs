using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Base abstract class for all contracts type
    /// </summary>
    internal abstract class HandlerBase
    {
        /// <summary>
        /// Helper manager interface
        /// </summary>
        protected readonly IHelperManager _helperManager;
        /// <summary>
        /// Entity context interface
        /// </summary>
        protected readonly IEntityProvider _ctx;
        /// <summary>
        /// Initialize contract
        /// </summary>
        public HandlerBase(IHelperManager hlpMgr, IEntityProvider ctx)
        {
            _helperManager = hlpMgr;
            _ctx = ctx;
        }
        /// <summary>
        /// Load internal data of banking process if needes (keep as memory object not persisted)
        /// </summary>
        /// <returns></returns>
        internal virtual async Task LoadInternalData()
        {
            await Task.FromResult(0);
        }
        /// <summary>
        /// Save internal data of banking process if needes (keep as memory object not persisted)
        /// </summary>
        /// <returns></returns>
        internal virtual async Task SaveInternalData()
        {
            await Task.FromResult(0);
        }
        /// <summary>
        /// Read a metadata page contents and alter the contract object accordly
        /// </summary>
        internal abstract void ReadMetaDataPage(MetaDataPageDTO pg);
        /// <summary>
        /// Create the following metadata page from a starting page based on current contract state
        /// </summary>
        internal abstract MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew);
        /// <summary>
        /// Overridable validation process called after client side validation to eventually alter the page depending on contract
        /// </summary>
        internal abstract void ValidateMetaDataPage(MetaDataPageDTO currentPage);
        /// <summary>
        /// Fix any non consistent data at load
        /// </summary>
        internal virtual bool FixContract(IContract c)
        {
            if (c == null) return false;
            // A blank unique number is filled from Number. The return value tells the caller
            // whether the contract changed.
            if (String.IsNullOrWhiteSpace(c.UniqueNumber))
            {
                c.UniqueNumber = c.Number; return true;
            }
            return false;
        }
        /// <summary>
        /// Handle eventual activity
        /// </summary>
        internal virtual IBatchLog DoAction(EditMetaDataPageDTO data, MetaDataActivityDTO act)
        {
            return null;
        }
        /// <summary>
        /// Start up init procedure
        /// </summary>
        internal virtual async Task<InitResult> StartInit(ContractDetailDTO c)
        {
            var r = new InitContractDTO { Contract = c };
            IBatchLog al = null;
            await Task.FromResult(0);
            return new InitResult { result = r, batch = al };
        }
        /// <summary>
        /// Continue init procedure
        /// </summary>
        internal virtual async Task<InitResult> ContinueInit(ContractDetailDTO c, MetaDataPageDTO metaPage, 
            MetaDataChoiceDTO buttons, MetaDataActivityDTO act)
        {
            var r = new InitContractDTO { Contract = c };
            IBatchLog al = null;
            await Task.FromResult(0);
            return new InitResult { result = r, batch = al };
        }
        /// <summary>
        /// Get the next meta data page
        /// </summary>
        /// <param name="data">Main page object</param>
        internal void GetNextMetaDataPage(EditMetaDataPageDTO data, bool isNew)
        {
            //no page? create
            if (data.CurrentPage == null)
            {
                // With no current page, the first page is created and returned without any
                // validation.
                data.CurrentPage = CreateNextMetaDataPage(null, isNew);
                return;
            }
            //validate page
            var validRes = MetaDataValidator.Validate(data.CurrentPage);
            // If validation fails or reports errors, CurrentPage stays the same, so the user is
            // shown the same page again.
            if (validRes)
            {
                //overridable validation process
                ValidateMetaDataPage(data.CurrentPage);
                //ok?
                if (!data.CurrentPage.HasValidationErrors)
                {
                    //not auto-reload add to list
                    if (data.CurrentPage.AutoReloadTime == 0)
                        data.MetaData.Add(data.CurrentPage);
                    //move to next page
                    data.CurrentPage = CreateNextMetaDataPage(data.CurrentPage, isNew);
                }
            }
        }
        /// <summary>
        /// Read meta data from external
        /// </summary>
        internal void ReadMetaData(ICollection<MetaDataPageDTO> pages)
        {
            if (pages == null) return;
            foreach (var pg in pages)
            {
                // Null entries are skipped, so a sparse list is read without error.
                if (pg == null) continue;
                ReadMetaDataPage(pg);
            }
        }
        /// <summary>
        /// Get all metadata pages
        /// </summary>
        internal List<MetaDataPageDTO> GetMetaData()
        {
            var ret = new List<MetaDataPageDTO>();
            // All pages are generated in sequence starting from no page, and generation stops when
            // the next page is null; isNew is false here.
            var next = CreateNextMetaDataPage(null, false);
            while (next != null)
            {
                //remove hidden
                MetaDataHandler.RemoveHiddenElem(next.Items);
                // A page left with no visible items after hidden ones are removed is skipped, but
                // it is still used to build the following page.
                if (next.Items.Any())
                    ret.Add(next);
                next = CreateNextMetaDataPage(next, false);
            }
            return ret;
        }
        /// <summary>
        /// Create a batch log for a process execution
        /// </summary>
        /// <param name="contractId">Contract Unique Id</param>
        /// <param name="t">Session Type</param>
        protected async Task<IBatchLog> CreateBatchLog(Guid contractId, SessionType t)
        {
            var bl = _ctx.BatchLogProvider.Create(Guid.NewGuid());
            bl.ProxyContract = _ctx.ContractProvider.Find(contractId);
            bl.State = ExecState.ToRun;
            bl.ProxyLog = _ctx.FileReferenceProvider.Create(Guid.NewGuid());
            bl.ProxyLog.Format = "TXT";
            bl.ProxyLog.OriginalName = "Transfer.Log";
            bl.ProxyLog.OriginalShortName = "Transfer.Log";
            bl.ProxyLog.SubDir = bl.ProxyContract.Id.ToString("N");
            //log path
            var logPath = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            // Only a missing setting is rejected here; an empty value passes this check and makes
            // the log folder relative.
            if (logPath == null)
                throw new Exception(String.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            // Each contract gets its own log folder named by its id in "N" form (32 hex digits, no
            // dashes), so log files of different contracts never share a directory.
            var logDir = Path.Combine(logPath.ToString(), contractId.ToString("N"));
            if (!await _helperManager.FolderManager.Exists(logDir))
                await _helperManager.FolderManager.CreateFolder(logDir);
            // The file name puts the file reference id before "Transfer.Log", so repeated runs of
            // the same contract create separate files instead of reusing one name.
            var fullPath = Path.Combine(logDir,
                String.Format("{0}.{1}", bl.ProxyLog.Id.ToString("N"), bl.ProxyLog.OriginalName));
            // The checksum and size come from the file just created, so they describe the file as
            // it is now, before the run writes anything to it.
            using (var fs = await _helperManager.FileManager.CreateFile(fullPath, true))
            {
                // The stream is rewound before hashing so the MD5 covers the whole file from its
                // first byte.
                fs.Position = 0;
                using (var m = _helperManager.CryptoManager.Md5())
                    bl.ProxyLog.CheckSum = BitConverter.ToString(m.ComputeHash(fs)).Replace("-", "").ToLower();
                // The size is cast to int, so a file over int.MaxValue bytes would not fit; here
                // the file has just been created.
                bl.ProxyLog.OriginalFileSize = (int)fs.Length;
            }
            bl.ProxyLog.OriginalLastModified = DateTime.Now;
            //add batch item
            var bli = _ctx.BatchLogItemProvider.Create(Guid.NewGuid());
            bli.ProxyBatchLog = bl;
            bli.State = ItemExecState.Create;
            bli.Type = t;
            return bl;
        }
        internal bool IsDuplicate(Guid contractId, string bankId, string number, string uniqueNumber)
        {
            try
            {
                //check unique number
                if (!String.IsNullOrWhiteSpace(uniqueNumber))
                {
                    //try to find it
                    var ec = _ctx.ContractProvider.FindByUniqueNumber(uniqueNumber, bankId);
                    //is duplicate? must be self :)
                    if (ec != null && ec.Id != contractId) return true; //duplicate
                }
                // Without a number only the unique-number check applies, so the result is "not
                // duplicate".
                if (String.IsNullOrWhiteSpace(number)) return false; //no. is null, is not duplicated
                //try to loookup number now
                var old = _ctx.ContractProvider.FindByNumber(number, bankId);
                //not found, not  duplicated
                if (old == null) return false; //no dubplicate, number not used yet
                //fix auto-generated unique number
                ContractFactory.FixContract(_helperManager, _ctx, old, new ConfigProvider(_helperManager));
                //isduplicate?
                return old.UniqueNumber == uniqueNumber && old.Id != contractId; //exist, but change name?
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Initialization return value
        /// </summary>
        internal struct InitResult
        {
            /// <summary>
            /// Result
            /// </summary>
            public InitContractDTO result;
            /// <summary>
            /// Batch log to execute
            /// </summary>
            public IBatchLog batch;
        }
    }
}
