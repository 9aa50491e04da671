/*
 * Serves the service's base operations: reading partners, proxies, contracts, sessions and
 * metadata, and storing, reading, linking and purging files that belong to contracts. Most methods
 * open their own entity provider from the helper factory inside a using block, do their reads and
 * writes, and call SaveChanges before the provider is disposed, so no entity state is carried from
 * one call to the next. Files come in two kinds that the methods tell apart by a type test:
 * secured files keep their bytes in the database record, and plain file references keep them on
 * disk under the configured static data directory, at a path built by GetDataFileName.
 * StartUploadFile creates the record, ContinueUploadFile appends to it and DownloadFile reads
 * slices of it. Reorganize deletes obsolete batch logs and contracts, then removes any file
 * reference that no link, batch log, metadata page or contract setting still reaches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.Implementation.Contracts;
using Sellaza.Welletro.Valnerel.Implementation.Converters;
using Sellaza.Welletro.Valnerel.Implementation.Files;
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    public class ValnerelBaseImpl : IValnerelBaseService
    {
        #region Constructor

        /// <summary>
        /// The helper manager, the factory and the user token are taken from the factory once at
        /// construction and reused for every call; the token's Culture sets the resource culture
        /// and is also passed to the batch worker.
        /// </summary>
        protected readonly IHelperManager _helperManager;
        protected readonly IValnerelHelperFactory _valnerelHelperFactory;
        protected readonly UserTokenDTO _userToken;
        public ValnerelBaseImpl(IValnerelHelperFactory valnerelHelperFactory)
        {
            _helperManager = valnerelHelperFactory.HelperManager;
            _valnerelHelperFactory = valnerelHelperFactory;
            _userToken = valnerelHelperFactory.UserToken;
        }
    
        #endregion

        #region  Public Methods

        public async Task<PartnerDTO> GetPartner(string id)
        {
            // Sets the shared resource culture from the caller's token before any work, so
            // resource text produced during the call follows the caller's language; the other
            // methods that start this way do it for the same reason.
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            // The using statement disposes the ConfigProvider only after the awaited lookup has
            // completed.
            using (ConfigProvider provider = new ConfigProvider(_helperManager))
                return await provider.GetPartner(id);
        }

        public async Task<PartnerDTO> FindPartner(string id)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            using (ConfigProvider provider = new ConfigProvider(_helperManager))
                return await provider.FindPartner(id);
        }

        /// <summary>
        /// Answers false for every partner, contract type and auth mode, without any lookup.
        /// </summary>
        public async Task<bool> NeedsLocalValnerel(string partnerId, ContractTypeDTO type, AuthModeDTO auth) { return false; }

        public async Task<bool> NeedsSecureClient(string partnerId, ContractTypeDTO type, AuthModeDTO auth) { return false; }

        public async Task<ProxyDTO> GetProxyById(Guid proxyId)
        {
            // Converts whatever the proxy provider's Get returns with no null check, whereas
            // FindProxyById checks for a missing entity first.
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                return ConvertFromEntity.Convert(entityProvider.ProxyProvider.Get(proxyId));
        }

        public async Task<ProxyDTO> FindProxyById(Guid proxyId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IProxy entity = entityProvider.ProxyProvider.Find(proxyId);

                // A missing proxy yields null instead of being converted.
                return entity == null ? null : ConvertFromEntity.Convert(entity);
            }
        }

        public async Task<bool> ExistsProxyWithId(Guid proxyId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                return entityProvider.ProxyProvider.Exists(proxyId);
        }

        public async Task<ProxyDTO> GetProxyByName(string name)
        {
            // Looks up through GetByNameExt and converts the result directly, whereas
            // FindProxyByName uses FindByName and returns null for a missing entity.
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                return ConvertFromEntity.Convert(entityProvider.ProxyProvider.GetByNameExt(name));
        }

        public async Task<ProxyDTO> FindProxyByName(string name)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IProxy entity = entityProvider.ProxyProvider.FindByName(name);

                return entity == null ? null : ConvertFromEntity.Convert(entity);
            }
        }

 
        public async Task<ContractDetailDTO> GetContractById(Guid contractId)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract contract = entityProvider.ContractProvider.Get(contractId);

                // The DTO is built before FixContract runs, so the fix step receives both the
                // entity and its converted form.
                ContractDetailDTO dto = ConvertFromEntity.ConvertDetailed(contract, new ConfigProvider(_helperManager), entityProvider.SessionProvider);

                // Archived contracts skip FixContract, so reading one never writes; otherwise
                // changes are saved only when FixContract reports that it changed something, and
                // the DTO object converted above is returned.
                if (!contract.IsArchived && ContractFactory.FixContract(_helperManager, entityProvider, contract, dto))
                    entityProvider.SaveChanges();

                return dto;
            }
        }

        public async Task<ContractDetailDTO> FindContractById(Guid contractId)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract contract = entityProvider.ContractProvider.Find(contractId);

                // Unlike GetContractById, a missing contract returns null before any conversion or
                // fixing.
                if (contract == null)
                    return null;

                ConfigProvider configProvider = new ConfigProvider(_helperManager);

                ContractDetailDTO dto = ConvertFromEntity.ConvertDetailed(contract, configProvider, entityProvider.SessionProvider);

                if (!contract.IsArchived && ContractFactory.FixContract(_helperManager, entityProvider, contract, dto))
                    entityProvider.SaveChanges();
                  
                return dto;
            }
        }
     
        public async Task<bool> ExistsContractWithId(Guid contractId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                return entityProvider.ContractProvider.Exists(contractId);
        }

        public async Task<ContractDetailDTO> FindContractByNo(string contractNo, string userId, string bic)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Builds the unique number from the two keys: contractNo "123" with userId "u1"
                // gives "123#u1", userId alone gives "u1", contractNo alone gives "123", and both
                // blank return null with no query.
                string number;

                if (string.IsNullOrWhiteSpace(userId))
                {
                    if (string.IsNullOrWhiteSpace(contractNo))
                        return null;

                    number = contractNo;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(contractNo))
                        number = userId;
                    else
                        number = string.Format("{0}#{1}", contractNo, userId);
                }

                IContract contract = entityProvider.ContractProvider.FindByUniqueNumber(number, bic);

                ContractDetailDTO dto;

                bool needsSave = false;

                // Fallback when there is no unique match: look the contract up by the plain
                // contractNo, then keep the result only if its Number equals the composed number;
                // for example, a composed "123#u1" checked against a contract numbered "123"
                // discards the DTO.
                if (contract == null)
                {
                    contract = entityProvider.ContractProvider.FindByNumber(contractNo, bic);

                    if (contract == null)
                        dto = null;
                    else
                    {
                        dto = ConvertFromEntity.ConvertDetailed(contract, new ConfigProvider(_helperManager), entityProvider.SessionProvider);

                        if (!contract.IsArchived)
                            needsSave = ContractFactory.FixContract(_helperManager, entityProvider, contract, dto);

                        // The DTO is dropped here, but needsSave was already set from FixContract,
                        // so fixes to that contract are still saved below.
                        if (number != dto.Number)
                            dto = null;
                    }
                }
                else
                {
                    dto = ConvertFromEntity.ConvertDetailed(contract, new ConfigProvider(_helperManager), entityProvider.SessionProvider);

                    if (!contract.IsArchived)
                        needsSave = ContractFactory.FixContract(_helperManager, entityProvider, contract, dto);
                }

                // One SaveChanges after both branches writes the fixes, and only when FixContract
                // reported a change.
                if(needsSave)
                    entityProvider.SaveChanges();

                return dto;
            }
        }

        public async Task<ListResult<MetaDataPageDTO>> GetMetaData(Guid contractId)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            ListResult<MetaDataPageDTO> res = new ListResult<MetaDataPageDTO>();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract entity = entityProvider.ContractProvider.Get(contractId);

                // The stored contract is converted in detail, then ContractFactory turns it into
                // the typed contract DTO from which HandlerFactory builds the handler whose
                // GetMetaData supplies the pages.
                ContractBaseDTO contract = ContractFactory.GetContract(ConvertFromEntity.ConvertDetailed(entity, new ConfigProvider(_helperManager), entityProvider.SessionProvider), entity, _helperManager, entityProvider);

                HandlerBase handler = HandlerFactory.CreateHandler(_helperManager, entityProvider, contract);

                res.List = handler.GetMetaData();
            }

            return res;
        }
     
        public async Task<ListResult<SessionDTO>> GetSessions()
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            ListResult<SessionDTO> res = new ListResult<SessionDTO>();

            // Lists every session type without touching the database; Distinct folds enum names
            // that share one underlying value into a single entry, and every session is reported
            // as active and allowed.
            foreach (SessionTypeDTO item in Enum.GetValues(typeof(SessionTypeDTO)).Cast<SessionTypeDTO>().Distinct())
            {
                SessionDTO session = new SessionDTO
                {
                    Type = item,
                    Group = ConfigProvider.GetSessionGroupStatic(item),
                    IsActive = true,
                    IsAllowed = true,
                    Name = ConfigProvider.GetSessionNameStatic(item),
                };
     
                res.List.Add(session);
            }

            return res;
        }

        public async Task<ListResult<SessionDTO>> GetSessionsByContract(Guid contractId)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // The contract is loaded through Get and its Id drives the session query; every
                // session is converted with the one ConfigProvider created below.
                IContract contract = entityProvider.ContractProvider.Get(contractId);

                ConfigProvider configProvider = new ConfigProvider(_helperManager);

                ListResult<SessionDTO> res = new ListResult<SessionDTO>();

                foreach (var session in entityProvider.SessionProvider.QueryByContract(contract.Id))
                    res.List.Add(ConvertFromEntity.Convert(session, configProvider));

                return res;
            }
        }
        #endregion

        #region Proxy Files

        /// <summary>
        /// Stores a new file under a fresh id and returns that id. Unsecured files go to
        /// "&lt;VALNERELStaticDataDir&gt;/&lt;contractId N&gt;/" with the checksum kept in the database.
        /// Secured files keep their bytes in the database record. A non-empty parentId also
        /// attaches the file to that parent.
        /// </summary>
        public async Task<Guid> StartUploadFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, bool secure, byte[] data, int dataLen)
        {
            StringResource.Culture = new CultureInfo(_userToken.Culture);

            // The id is fixed up front because it names the database record and, for unsecured
            // files, also the file on disk.
            Guid result = Guid.NewGuid();

            string hash = null;

            // Only the first dataLen bytes of data are stored, and a dataLen larger than the
            // buffer is rejected before anything is written; a dataLen of 0 produces an empty file
            // or record with size 0.
            if(dataLen > data.Length)
                throw new ArgumentException(string.Format(StringResource.ErrorParamGreater, "dataLen", dataLen, "data.Length", data.Length));

            if (!secure)
            {
                // The disk write and the hashing run on a pool thread while the database record is
                // filled in below; the task is awaited before CheckSum is set and before
                // SaveChanges.
                Task<string> task = Task.Run(async () =>
                {
                    object dataDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];

                    if (dataDir == null)
                        throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));

                    // The subdirectory is the contract id in "N" format, 32 hex digits without
                    // dashes, and the same string goes into SubDir so later calls can rebuild this
                    // path.
                    string destDir = Path.Combine(dataDir.ToString(), contractId.ToString("N"));

                    if (!await _helperManager.FolderManager.Exists(destDir))
                        await _helperManager.FolderManager.CreateFolder(destDir);

                    string fileName = GetDataFileName(destDir, result, origName);

                    using (Stream stream = await _helperManager.FileManager.CreateFile(fileName, true))
                    {
                        if (dataLen > 0)
                            stream.Write(data, 0, dataLen);

                        // Rewinds to the start so the MD5 covers exactly the bytes just written.
                        stream.Position = 0;

                        // Only the reader's BaseStream is hashed, so the encoding given to the
                        // reader has no effect on the checksum. The hash is written as lowercase
                        // hex without dashes, so bytes 0xAB,0x01 become "ab01"; an MD5 gives 32
                        // characters.
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("ISO-8859-1")))
                        using (IMD5 md5 = _helperManager.CryptoManager.Md5())
                            return BitConverter.ToString(md5.ComputeHash(sr.BaseStream)).Replace("-", "").ToLower();
                    }
                });

                using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                {
                    // The record shares its id with the file name, so later calls can rebuild the
                    // disk path from Id, SubDir and OriginalName.
                    IFileReference entity = entityProvider.FileReferenceProvider.FindOrCreate(result);

                    entity.OriginalName = origName;
                    entity.OriginalPath = origPath;
                    entity.OriginalShortName = origNameShort;
                    entity.OriginalShortPath = origPathShort;
                    entity.SubDir = contractId.ToString("N");
                    entity.Format = format;
                    entity.OriginalFileSize = dataLen;
                    // The last-modified value is the server's local time at upload, not a time
                    // supplied by the caller.
                    entity.OriginalLastModified = DateTime.Now;

                    // Guid.Empty means no parent; any other value adds an untagged link from that
                    // parent to the new file.
                    if (parentId != Guid.Empty)
                    {
                        IAttachedFile attached = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                        attached.Parent = parentId;
                        attached.ProxyFileRef = entity;
                    }

                    // Awaiting here rethrows any failure from the disk task, such as a missing
                    // data directory setting, before SaveChanges runs, so no record is saved for a
                    // file that was not written.
                    await Task.WhenAll(task);

                    entity.CheckSum = task.Result;

                    entityProvider.SaveChanges();
                }
            }
            else
            {
                // Copies the first dataLen bytes into a new array so the stored data is exactly
                // dataLen long even when the buffer is larger; a 4096-byte buffer with dataLen
                // 1000 stores 1000 bytes.
                byte[] tmp = null;
                
                Task task1 = Task.Run(() =>
                {
                    tmp = new byte[dataLen];

                    Array.Copy(data, tmp, dataLen);

                    using (IMD5 md5 = _helperManager.CryptoManager.Md5())
                        hash = BitConverter.ToString(md5.ComputeHash(new MemoryStream(tmp))).Replace("-", "").ToLower();
                });

                using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                {
                    ISecuredFile entity = entityProvider.SecuredFileProvider.FindOrCreate(result);

                    // The copy has to be finished before tmp is given to the entity, because tmp
                    // is assigned inside task1.
                    await Task.WhenAll(task1);

                    Task task2 = Task.Run(() => { entity.Data = tmp; });

                    entity.OriginalName = origName;
                    entity.OriginalPath = origPath;
                    entity.OriginalShortName = origNameShort;
                    entity.OriginalShortPath = origPathShort;
                    entity.SubDir = contractId.ToString("N");
                    entity.Format = format;
                    entity.OriginalFileSize = dataLen;
                    entity.OriginalLastModified = DateTime.Now;
                    // hash was set inside task1, which has completed by this point.
                    entity.CheckSum = hash;

                    if (parentId != Guid.Empty)
                    {
                        IAttachedFile attached = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                        attached.Parent = parentId;
                        attached.ProxyFileRef = entity;
                    }

                    // Data is assigned on a separate task; awaiting it before SaveChanges makes
                    // sure the bytes are on the entity when it is saved.
                    await Task.WhenAll(task2);

                    entityProvider.SaveChanges();
                }
            }

            return result;
        }
     
        public async Task ContinueUploadFile(Guid fileId, byte[] data, int dataLen)
        {
            // A zero-length chunk returns at once, leaving the record, checksum and modified time
            // as they were.
            if (dataLen == 0)
                return;

            if (dataLen > data.Length)
                throw new ArgumentException(string.Format(StringResource.ErrorParamGreater, "dataLen", dataLen, "data.Length", data.Length));

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference found = entityProvider.FileReferenceProvider.Get(fileId);

                // The type test picks the storage: secured files keep their bytes in the record,
                // and all other references keep them on disk.
                ISecuredFile secured = found as ISecuredFile;

                if (secured != null)
                {
                    byte[] oldData = secured.Data;

                    // The content is rebuilt as the old bytes followed by the new ones, so 100
                    // stored bytes plus a dataLen of 50 give a 150-byte array, and the checksum
                    // covers the whole result, not only the appended part.
                    byte[] newData = new byte[oldData.Length + dataLen];

                    Array.Copy(oldData, newData, oldData.Length);

                    Array.Copy(data, 0, newData, oldData.Length, dataLen);

                    Task task1 = Task.Run(() => 
                    {
                        using (IMD5 md5 = _helperManager.CryptoManager.Md5())
                            secured.CheckSum = BitConverter.ToString(md5.ComputeHash(new MemoryStream(newData))).Replace("-", "").ToLower(); 
                    });

                    Task task2 = Task.Run(() => { secured.Data = newData; });

                    // Both tasks only read newData, so the hashing and the assignment can run side
                    // by side; size and time are updated after both have finished.
                    await Task.WhenAll(new[] {task1, task2});

                    secured.OriginalFileSize += dataLen;
                    secured.OriginalLastModified = DateTime.Now;
                }
                else
                {
                    object dataDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];

                    if (dataDir == null)
                        throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));

                    // Rebuilds the path StartUploadFile wrote to, from the configured directory,
                    // the stored SubDir, the record id and OriginalName.
                    string fileName = GetDataFileName(Path.Combine(dataDir.ToString(), found.SubDir), found.Id, found.OriginalName);

                    using (Stream stream = await _helperManager.FileManager.CreateFile(fileName, true))
                    {
                        // Moves to the current end so the new bytes follow whatever the stream
                        // already holds.
                        stream.Position = stream.Length;

                        stream.Write(data, 0, dataLen);

                        // Rewinds so the checksum covers the whole file, not only the appended
                        // chunk.
                        stream.Position = 0;

                        using (IMD5 md5 = _helperManager.CryptoManager.Md5())
                            found.CheckSum = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
                    }

                    found.OriginalFileSize += dataLen;
                    found.OriginalLastModified = DateTime.Now;
                }

                // A single SaveChanges stores the new checksum, size and time together for either
                // kind of file.
                entityProvider.SaveChanges();
            }
        }

        public async Task<byte[]> DownloadFile(Guid fileId, int start, int take)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference entity = entityProvider.FileReferenceProvider.Get(fileId);

                ISecuredFile secured = entity as ISecuredFile;

                if (secured != null)
                {
                    byte[] data = secured.Data;

                    // Reads a slice of at most take bytes starting at start: with 10 stored bytes,
                    // start 8 and take 5 give count 2, which returns bytes 8 and 9; a start at or
                    // past the end returns an empty array.
                    if (start < data.Length)
                    {
                        int count = Math.Min(take, data.Length - start);

                        byte[] result = new byte[count];

                        Array.Copy(data, start, result, 0, count);

                        return result;
                    }
                     
                    return new byte[0];
                }
                else
                {
                    object dataDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];

                    if (dataDir == null)
                        throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));

                    // Uses the same path rule as the upload methods, so the file written there is
                    // the one read here.
                    string fileName = GetDataFileName(Path.Combine(dataDir.ToString(), entity.SubDir), entity.Id, entity.OriginalName);

                    using (Stream stream = await _helperManager.FileManager.CreateFile(fileName, true))
                    {
                        if (start < stream.Length)
                        {
                            // The count is capped by the bytes left after start; the minimum is
                            // computed as a long and never exceeds take, so it fits back into an
                            // int.
                            int count = (int) Math.Min(take, stream.Length - start);

                            byte[] result = new byte[count];

                            stream.Position = start;

                            int bytesRead = stream.Read(result, 0, count);

                            // A single Read may return fewer bytes than requested; the array is
                            // then cut to the bytes actually read, so callers never get trailing
                            // zeros.
                            return bytesRead < count ? result.Take(bytesRead).ToArray() : result;
                        }

                        return new byte[0];
                    }
                }
            }
        }

        public async Task DeleteFile(Guid fileId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference fileRef = entityProvider.FileReferenceProvider.Get(fileId);

                // Removing the stored content runs on a pool thread while the record is deleted
                // and saved; that task is awaited last, so any failure in it surfaces only after
                // the record is already gone.
                Task task = Task.Run(()=>FileRemover.DeleteFile(_helperManager, fileRef));

                entityProvider.FileReferenceProvider.Delete(fileRef.Id);
 
                entityProvider.SaveChanges();

                await Task.WhenAll(new[] {task});
            }
        }
		 
        public async Task<FileInfoDTO> GetFileInfo(Guid fileId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                return ConvertFromEntity.Convert(entityProvider.FileReferenceProvider.Get(fileId));
        }

        public async Task<FileInfoDTO> FindFileInfo(Guid fileId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Returns null for an unknown id instead of converting it, unlike GetFileInfo.
                IFileReference entity = entityProvider.FileReferenceProvider.Find(fileId);

                return entity == null ? null : ConvertFromEntity.Convert(entity);
            }
        }

        public async Task AttachFile(Guid parent, Guid fileId, string tag)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Every call creates a new link record; unlike AttachFiles, it does not look for
                // an existing link between this parent and this file first.
                IAttachedFile attached = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                attached.Parent = parent;
                attached.Tag = tag;
                attached.ProxyFileRef = entityProvider.FileReferenceProvider.Get(fileId);
                entityProvider.SaveChanges();
            }
        }
        
        public async Task DetachFile(Guid parent, Guid fileId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Removes every link between this parent and this file, whatever its tag.
                foreach (IAttachedFile item in entityProvider.AttachedFileProvider.Query().Where(it => it.Parent == parent && it.ProxyFileRef.Id == fileId))
                    entityProvider.AttachedFileProvider.Delete(item.Id);

                entityProvider.SaveChanges();
            }
        }

        public async Task<ListResult<FileInfoDTO>> GetAttachedFiles(Guid parent)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IQueryable<IAttachedFile> query = entityProvider.AttachedFileProvider.QueryByParentId(parent);

                ListResult<FileInfoDTO> res = new ListResult<FileInfoDTO>();

                // Each link is converted through its file reference, so the result holds one entry
                // per link.
                foreach (IAttachedFile fileRef in query)
                    res.List.Add(ConvertFromEntity.Convert(fileRef.ProxyFileRef));

                return res;
            }
        }

        public async Task<ListResult<FileInfoDTO>> GetAttachedFilesByTag(Guid parent, string tag)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Works like GetAttachedFiles, except that QueryByParentId is also given the tag.
                IQueryable<IAttachedFile> query = entityProvider.AttachedFileProvider.QueryByParentId(parent, tag);

                ListResult<FileInfoDTO> res = new ListResult<FileInfoDTO>();

                foreach (IAttachedFile fileRef in query)
                    res.List.Add(ConvertFromEntity.Convert(fileRef.ProxyFileRef));

                return res;
            }
        }

        /// <summary>
        /// Adds a link for each id the parent does not yet have. A null fileIds takes the branch
        /// that removes every existing link of the parent.
        /// </summary>
        public async Task AttachFiles(Guid parent, IEnumerable<Guid> fileIds, string tag)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // The query stays an IQueryable and is evaluated again each time it is used below.
                IQueryable<IAttachedFile> query = entityProvider.AttachedFileProvider.QueryByParentId(parent);

                if (fileIds != null)
                {
                    // Adds a tagged link for each listed id that has none yet; the next loop
                    // deletes links whose file id is not listed, so the parent ends up linked only
                    // to fileIds. With existing links A and B and fileIds B, C, the result adds C,
                    // removes A and keeps B with its old tag.
                    foreach (Guid uid in fileIds)
                    {
                        if (!query.Any(it => it.ProxyFileRef.Id == uid))
                        {
                            IAttachedFile attached = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                            attached.Parent = parent;
                            attached.Tag = tag;
                            attached.ProxyFileRef = entityProvider.FileReferenceProvider.Get(uid);
                        }
                    }

                    foreach (IAttachedFile item in query)
                    {
                        if (!fileIds.Contains(item.ProxyFileRef.Id))
                            entityProvider.AttachedFileProvider.Delete(item.Id);
                    }
                }
                else
                {
                    foreach (IAttachedFile item in query)
                        entityProvider.AttachedFileProvider.Delete(item.Id);
                }

               
                entityProvider.SaveChanges();
            }
        }

        public async Task Reorganize(DateTime dueDate, bool deleteOrphanFiles)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Collects the ids of file references that are still in use; any reference missing
                // from this list is deleted at the end.
                List<Guid> usedReferences = new List<Guid>();

                FileRemover fileRemover = new FileRemover(_helperManager);

                #region BatchLog

                // ToList reads each query in full before anything is deleted, so the deletions
                // never change a sequence that is still being read; the rest of the method follows
                // the same pattern.
                foreach (var item in entityProvider.MetaXchangeProvider.QueryObsolete().ToList())
                    entityProvider.MetaXchangeProvider.Delete(item.Id);

                // Each phase is saved before the next one runs its queries, so the final reference
                // check sees the data that remains after the deletions.
                entityProvider.SaveChanges();

                // For each batch log that QueryObsolete returns for dueDate, the files linked to
                // the log and to each of its items are unlinked and passed to fileRemover. Files
                // referenced from its exchange metadata go through FileStore, and the proxy log is
                // handed on before the log itself is deleted.
                foreach (var item in entityProvider.BatchLogProvider.QueryObsolete(dueDate).ToList())
                {
                    foreach (var attached in entityProvider.AttachedFileProvider.QueryByParentId(item.Id).ToList())
                    {
                        IFileReference reference = attached.ProxyFileRef;

                        entityProvider.AttachedFileProvider.Delete(attached.Id);

                        fileRemover.HandleFile(reference);
                    }

                    foreach (var batchItem in entityProvider.BatchLogItemProvider.QueryByBatchLogId(item.Id).ToList())
                    {
                        foreach (var attached in entityProvider.AttachedFileProvider.QueryByParentId(batchItem.Id).ToList())
                        {
                            IFileReference reference = attached.ProxyFileRef;

                            entityProvider.AttachedFileProvider.Delete(attached.Id);

                            fileRemover.HandleFile(reference);
                        }
                    }

                    foreach (var meta in entityProvider.MetaXchangeProvider.QueryByBatchLog(item.Id).ToList())
                    {
                        FileStore.HandleFiles(_valnerelHelperFactory, fileRemover, ConvertFromEntity.Convert(meta).MetaPage);
                    }

                    fileRemover.HandleFile(item.ProxyLog);
                     
                    entityProvider.BatchLogProvider.Delete(item.Id);
                }

                entityProvider.SaveChanges();

                #endregion

                #region Contract

                // Obsolete contracts get the same treatment: their linked files are unlinked and
                // passed to fileRemover before the contract itself is deleted.
                foreach (var contract in entityProvider.ContractProvider.QueryObsolete().ToList())
                {
                    foreach (var attached in entityProvider.AttachedFileProvider.QueryByParentId(contract.Id).ToList())
                    {
                        IFileReference reference = attached.ProxyFileRef;

                        entityProvider.AttachedFileProvider.Delete(attached.Id);

                        fileRemover.HandleFile(reference);
                    }
                     
                    entityProvider.ContractProvider.Delete(contract.Id);
                }
         
                entityProvider.SaveChanges();

                #endregion

                #region Check MetaData

                // From here on, references still reached through batch proxy logs, remaining
                // links, exchange metadata, contract parameters and metadata pages count as used.
                foreach (var item in entityProvider.BatchLogProvider.Query().ToList())
                    if (item.ProxyLog != null)
                        usedReferences.Add(item.ProxyLog.Id);

                foreach (var attached in entityProvider.AttachedFileProvider.Query().ToList())
                    usedReferences.Add(attached.ProxyFileRef.Id);

                // The enumerator gathers the files referenced inside metadata and contract
                // settings, and its FileList supplies their ids below.
                FileEnumerator fileEnumerator = new FileEnumerator();



                foreach (var meta in entityProvider.MetaXchangeProvider.Query().ToList())
                {
                    FileStore.HandleFiles(_valnerelHelperFactory, fileEnumerator, ConvertFromEntity.Convert(meta).MetaPage);
                }

                foreach (var item in entityProvider.ContractProvider.Query().ToList())
                {
                    // Contracts without parameters have no files to enumerate there, so
                    // their settings are not read.
                    if (!string.IsNullOrWhiteSpace(item.Parameter))
                    {
                        ContractBaseDTO dto = ContractBaseDTO.FromString(item.Parameter);

                        FileStore.HandleFiles(_valnerelHelperFactory, fileEnumerator, dto);
                    }

                    foreach (var meta in entityProvider.MetaDataProvider.QueryByContract(item.Id).ToList())
                    {
                        try
                        {
                            // A metadata page that fails to load stops the run before any
                            // unreferenced file is purged.
                            MetaDataPageDTO metaData = MetaData.MetaDataHandler.FromEntity(meta);

                            FileStore.HandleFiles(_valnerelHelperFactory, fileEnumerator, metaData);
                        }
                        catch { throw; }
                    }
                }
          
                foreach (var item in fileEnumerator.FileList)
                    usedReferences.Add(item.Id);
            
                // Any file reference whose id was not collected is passed to fileRemover and
                // deleted, for example a file that was uploaded but never linked or referenced.
                foreach (var item in entityProvider.FileReferenceProvider.Query().Where(it => !usedReferences.Contains(it.Id)).ToList())
                {
                    fileRemover.HandleFile(item);

                    entityProvider.FileReferenceProvider.Delete(item.Id);
                }
 
                entityProvider.SaveChanges();
                #endregion
            }
        }
        #endregion

        #region Local Method

        private static string GetDataFileName(string directory, Guid id, string origName)
        {
            // Builds "<id>.<origName>" inside directory, with the id as 32 hex digits: origName
            // "report.txt" gives "<32 hex>.report.txt", and a null origName formats as empty,
            // giving "<32 hex>.". A name containing either directory separator is rejected, so the
            // result cannot point into another folder.
            if (origName != null && origName.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) >= 0)
                throw new ArgumentException("The file name must not contain a directory part.", "origName");

            return Path.Combine(directory, string.Format("{0}.{1}", id.ToString("N"), origName));
        }

        /// <summary>
        /// Runs the batch only when it has a proxy contract. async void means callers cannot await
        /// it, so a failure is recorded on the batch and its items instead of being rethrown.
        /// </summary>
        protected async void ExecuteBatchLog(IValnerelCommService callingSvc, IEntityProvider entityProvider, IBatchLog batch)
        {
            // A batch without a proxy contract is left untouched.
            if (batch.ProxyContract != null)
            {
                try
                {
                    // The worker gets a new intra implementation built from the same helper
                    // factory, and it runs with the batch id, the proxy contract id and the
                    // caller's culture.
                    ValnerelIntraImpl intra = new ValnerelIntraImpl(_valnerelHelperFactory);

                    await new Worker(_helperManager, intra).Run(batch.Id, batch.ProxyContract.Id, _userToken.Culture);
                }
                catch
                {
                    // On any failure, marks the batch and all its items as failed and saves, so the
                    // failed state is persisted. The caller has not waited for the run and may have
                    // disposed its entity provider, so the batch is read again through a provider
                    // of its own; nothing could observe a rethrow from here.
                    using (IEntityProvider failedProvider = _valnerelHelperFactory.GetEntityProvider())
                    {
                        failedProvider.BatchLogProvider.Get(batch.Id).State = ExecState.Failed;

                        foreach (var item in failedProvider.BatchLogItemProvider.QueryByBatchLogId(batch.Id))
                            item.State = ItemExecState.Failed;

                        failedProvider.SaveChanges();
                    }
                }
            }
        }
        #endregion
    }
}
