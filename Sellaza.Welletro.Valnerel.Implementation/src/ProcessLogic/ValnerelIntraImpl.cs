/*
 * Registers, locates, renames and rehashes files kept in a configured static data directory, and
 * loads and saves contracts, their sessions and batch logs for internal callers. Every operation
 * opens its own entity provider from the factory, changes entities through it and commits with
 * SaveChanges before the provider is disposed. File registration either copies the source file
 * into a per-contract subfolder under a name built from the new file id, or, when secure, stores
 * the file's bytes on a secured-file entity. In both branches the entity work runs alongside the
 * checksum task, which is awaited before the checksum and size are written and saved. MD5
 * checksums are stored as 32 lowercase hex characters without dashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.Implementation.Contracts;
using Sellaza.Welletro.Valnerel.Implementation.Converters;
using Sellaza.Welletro.Valnerel.Implementation.Files;
using Sellaza.Welletro.Valnerel.Implementation.Crypto;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    public partial class ValnerelIntraImpl : ValnerelCommImpl, IValnerelIntraService
    {
        /// <summary>
        /// Hands the factory to the base class; every entity provider opened below comes from
        /// _valnerelHelperFactory.
        /// </summary>
        public ValnerelIntraImpl(IValnerelHelperFactory valnerelHelperFactory)
            :base(valnerelHelperFactory)
        {}

        #region FileService (intra)

        /// <summary>
        /// Reads the static directory setting and passes it to the converter together with the
        /// stored reference, so the returned DTO can describe where the file lies.
        /// </summary>
        public async Task<FileInfoInternalDTO> GetFileInfoInternal(Guid fileId)
        {
            // get static file-dir
            object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            // A missing VALNERELStaticDataDir setting fails the call before any entity provider is
            // opened; every method here that builds a path repeats this check.
            if (oRepDir == null)
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            string staticDir = oRepDir.ToString();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                return ConvertFromEntity.Convert(entityProvider.FileReferenceProvider.Get(fileId), staticDir);
            }
        }

        /// <summary>
        /// Same as GetFileInfoInternal, except that Find is used and an unknown id returns null
        /// instead of a DTO.
        /// </summary>
        public async Task<FileInfoInternalDTO> FindFileInfoInternal(Guid fileId)
        {
            // get static file-dir
            object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (oRepDir == null)
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            string staticDir = oRepDir.ToString();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference fileRef = entityProvider.FileReferenceProvider.Find(fileId);
                if (fileRef == null)
                    return null;
                return ConvertFromEntity.Convert(fileRef, staticDir);
            }
        }

        /// <summary>
        /// Lists the files attached to the given parent; the result is empty when the parent has no
        /// attached files.
        /// </summary>
        public async Task<ListResult<FileInfoInternalDTO>> GetAttachedFilesInternal(Guid parent)
        {
            // get static file-dir
            object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (oRepDir == null)
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            string staticDir = oRepDir.ToString();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IQueryable<IAttachedFile> attachedFiles = entityProvider.AttachedFileProvider.QueryByParentId(parent);
                ListResult<FileInfoInternalDTO> listResult = new ListResult<FileInfoInternalDTO>();
                foreach (IAttachedFile tmp in attachedFiles)
                {
                    // Each attachment row points to its file reference through ProxyFileRef, and
                    // that reference is what the converter turns into a DTO.
                    listResult.List.Add(ConvertFromEntity.Convert(tmp.ProxyFileRef, staticDir));
                }
                return listResult;
            }
        }

        /// <summary>
        /// Same as GetAttachedFilesInternal, but the provider query also receives the tag, so only
        /// attachments matching it are returned.
        /// </summary>
        public async Task<ListResult<FileInfoInternalDTO>> GetAttachedFilesInternalByTag(Guid parent, string tag)
        {
            // get static file-dir
            object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (oRepDir == null)
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            string staticDir = oRepDir.ToString();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IQueryable<IAttachedFile> attachedFiles = entityProvider.AttachedFileProvider.QueryByParentId(parent, tag);
                ListResult<FileInfoInternalDTO> listResult = new ListResult<FileInfoInternalDTO>();
                foreach (IAttachedFile tmp in attachedFiles)
                {
                    listResult.List.Add(ConvertFromEntity.Convert(tmp.ProxyFileRef, staticDir));
                }
                return listResult;
            }
        }

        #endregion

        #region FileService (intra) support methods

        /// <summary>
        /// Builds the stored file name as the id in "N" format, a dot and the original name; for
        /// example, a file id and "report.pdf" give "&lt;32 hex digits&gt;.report.pdf".
        /// </summary>
        private static string StoredFileName(Guid fileId, string origName)
        {
            // Rejects names that carry a folder: "a/b.txt" yields "b.txt" from GetFileName, which
            // differs, so an ArgumentException is thrown and nothing can be written outside the
            // contract folder.
            if (Path.GetFileName(origName) != origName)
                throw new ArgumentException("The original name must not contain a directory part.", "origName");
            return string.Format("{0}.{1}", fileId.ToString("N"), origName);
        }

        /// <summary>
        /// Carries one registration's inputs to the code that creates the entity and to the copy
        /// task running on another thread.
        /// </summary>
        private sealed class RegisterFileData
        {
            /// <summary>
            /// result is the new file id, generated once in RegisterFile and used as the entity key
            /// and as the prefix of the stored name; an empty parentId means no attachment row is
            /// created.
            /// </summary>
            public Guid result, contractId, parentId;
            public string origName;
            public string origPath;
            public string origNameShort;
            public string origPathShort;
            public string format;
            /// <summary>
            /// Gives the nested helper classes access to the owning instance's _helperManager.
            /// </summary>
            public ValnerelIntraImpl owner;
        }

        /// <summary>
        /// Pairs the registration data with an entity provider owned by RegisterFile, which
        /// disposes it in its finally block.
        /// </summary>
        private sealed class SecureRegisterFileData
        {
            public IEntityProvider entityProvider;
            public RegisterFileData fileData;
            /// <summary>
            /// Runs on a thread-pool thread while RegisterFile opens the source file, so it must
            /// only touch its own entity provider.
            /// </summary>
            public ISecuredFile CreateSecuredFile()
            {
                // FindOrCreate with the freshly generated id yields a new secured-file entity that
                // the caller later fills with data and checksum.
                ISecuredFile secFileRef = entityProvider.SecuredFileProvider.FindOrCreate(fileData.result);
                secFileRef.OriginalName = fileData.origName;
                secFileRef.OriginalPath = fileData.origPath;
                secFileRef.OriginalShortName = fileData.origNameShort;
                secFileRef.OriginalShortPath = fileData.origPathShort;
                // The subfolder name is the contract id in "N" format, the same value the
                // unsecured branch uses as the folder under the static directory.
                secFileRef.SubDir = fileData.contractId.ToString("N");
                secFileRef.Format = fileData.format;
                // Links the file to its parent only when a parent id is given, by creating an
                // attachment row with its own new id.
                if (fileData.parentId != Guid.Empty)
                {
                    IAttachedFile attFile = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                    attFile.Parent = fileData.parentId;
                    attFile.ProxyFileRef = secFileRef;
                }
                return secFileRef;
            }
        }

        #endregion

        /// <summary>
        /// Registers a file found at origPath/origName and returns its new id; secure keeps the
        /// bytes on a secured-file entity, otherwise the file is copied into the static store.
        /// </summary>
        public async Task<Guid> RegisterFile(Guid contractId, Guid parentId,
            string origName, string origPath, string origNameShort, string origPathShort,
            string format, bool secure)
        {
            // All values the two branches and the background tasks need are captured here,
            // including the id returned at the end.
            var registerFileData = new RegisterFileData() {
                origName = origName ,
                    origPath = origPath ,
                    origNameShort = origNameShort ,
                    origPathShort = origPathShort ,
                    contractId = contractId ,
                    format = format ,
                    parentId = parentId ,
                    owner = this ,
                    result = Guid.NewGuid()
            };
            if (secure)
            {
                // This branch gets its own entity provider instead of a using block, because
                // CreateSecuredFile uses it on another thread.
                var secRegFilData = new SecureRegisterFileData() { fileData = registerFileData ,
                    entityProvider = _valnerelHelperFactory.GetEntityProvider() };
                try
                {
                    // Entity creation starts in the background so that it overlaps with opening
                    // and reading the source file.
                    Task<ISecuredFile> tFileRef = Task.Run<ISecuredFile>(secRegFilData.CreateSecuredFile);
                    // The source file is opened from its original location; unlike the unsecured
                    // branch, nothing is copied to the static directory.
                    using (Stream fs = await _helperManager.FileManager.CreateFile(Path.Combine(registerFileData.origPath, registerFileData.origName), true))
                    {
                        // The whole file is read into one buffer sized by the stream length, and
                        // that buffer becomes the entity's Data.
                        byte[] data = new byte[fs.Length];
                        fs.Read(data, 0, (int)fs.Length);
                        await Task.WhenAll(tFileRef);
                        Task taskCheckSum = Task.Run(() =>
                        {
                            // Rewinds the stream, because the read above left its position at the
                            // end and the hash would otherwise cover no bytes.
                            fs.Position = 0;
                            using (IMD5 hash = registerFileData.owner._helperManager.CryptoManager.Md5())
                            {
                                // The checksum is written to the entity created by tFileRef, which
                                // was awaited just before, so Result does not block here.
                                tFileRef.Result.CheckSum = BitConverter.ToString(hash.ComputeHash(fs)).Replace("-", "").ToLower();
                            }
                        });
                        // Data, size and timestamp are set while the checksum is computed; both
                        // tasks only assign different properties of the same entity.
                        tFileRef.Result.Data = data;
                        tFileRef.Result.OriginalFileSize = (int)fs.Length;
                        tFileRef.Result.OriginalLastModified = DateTime.Now;
                        // The checksum task must finish before the using block disposes the stream
                        // it reads.
                        await Task.WhenAll(taskCheckSum);
                    }
                    // Saving happens only after the stream is closed and every property has been
                    // set; an exception anywhere skips the save and goes straight to disposal.
                    secRegFilData.entityProvider.SaveChanges();
                }
                finally
                {
                    // Disposes the provider created above whether or not registration succeeded.
                    if (secRegFilData.entityProvider != null)
                        secRegFilData.entityProvider.Dispose();
                }
            }
            else
            {
                // fileSize starts at 0 and is written by the copy task once it has measured the
                // copied file.
                var unsecFilData = new sRegFileData() { fileData = registerFileData , fileSize = 0 };
                // Copying and hashing run in the background while the file reference entity is
                // created below.
                Task<string> taskCheckSum = Task.Run<string>(unsecFilData.CopyAndComputeCheckSum);
                using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
                {
                    // Same property setup as SecureRegisterFileData.CreateSecuredFile, but on a
                    // plain file reference held by this method's own provider.
                    IFileReference fileRef = entityProvider.FileReferenceProvider.FindOrCreate(registerFileData.result);
                    fileRef.OriginalName = registerFileData.origName;
                    fileRef.OriginalPath = registerFileData.origPath;
                    fileRef.OriginalShortName = registerFileData.origNameShort;
                    fileRef.OriginalShortPath = registerFileData.origPathShort;
                    fileRef.SubDir = registerFileData.contractId.ToString("N");
                    fileRef.Format = registerFileData.format;
                    if (registerFileData.parentId != Guid.Empty)
                    {
                        IAttachedFile attFile = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                        attFile.Parent = registerFileData.parentId;
                        attFile.ProxyFileRef = fileRef;
                    }
                    fileRef.OriginalLastModified = DateTime.Now;

                    // Waits for the copy before reading its checksum and size; an exception from
                    // the copy surfaces here and prevents the save.
                    await Task.WhenAll(taskCheckSum);
                    fileRef.CheckSum = taskCheckSum.Result;
                    // Read only after the await, so it holds the length set by the copy task
                    // instead of the initial 0.
                    fileRef.OriginalFileSize = unsecFilData.fileSize;

                    entityProvider.SaveChanges();
                }
            }
            // The id generated at the start, for example for a later GetFilePath or UpdateFile
            // call.
            return registerFileData.result;
        }

        /// <summary>
        /// Background worker for the unsecured branch of RegisterFile; it copies the source file
        /// into the store and reports checksum and size.
        /// </summary>
        private sealed class sRegFileData
        {
            public RegisterFileData fileData;
            /// <summary>
            /// Set by CopyAndComputeCheckSum; callers must await the task before reading it.
            /// </summary>
            public int fileSize;
            /// <summary>
            /// Resolves the target as static dir / contract id ("N") / StoredFileName, creating the
            /// contract folder if needed, copies the source there and hashes the copy.
            /// </summary>
            public async Task<string> CopyAndComputeCheckSum()
            {
                object oRepDir = fileData.owner._helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
                if (oRepDir == null)
                    throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
                string staticDir = oRepDir.ToString();

                // get sub dir for contractId
                string contractDir = Path.Combine(staticDir, fileData.contractId.ToString("N"));

                // create sub dir if not existing
                if (!await fileData.owner._helperManager.FolderManager.Exists(contractDir))
                    await fileData.owner._helperManager.FolderManager.CreateFolder(contractDir);
                // StoredFileName throws for a name with a folder part, which aborts the task
                // before any copy and fails the awaiting RegisterFile.
                string path = Path.Combine(contractDir, StoredFileName(fileData.result, fileData.origName));

                // copy the original file into the static store
                await fileData.owner._helperManager.FileManager.CopyFile(Path.Combine(fileData.origPath, fileData.origName), path, false);

                string retVal;
                // The checksum and size are taken from the copy in the store, not from the source
                // file.
                using (Stream stream = await fileData.owner._helperManager.FileManager.CreateFile(path, true))
                {
                    using (IMD5 hash = fileData.owner._helperManager.CryptoManager.Md5())
                    {
                        // BitConverter yields "AB-CD-…"; removing dashes and lowercasing gives the
                        // 32-character hex form stored on the entity.
                        retVal = BitConverter.ToString(hash.ComputeHash(stream)).Replace("-", "").ToLower();
                    }
                    // The length is narrowed to int to fit the OriginalFileSize field.
                    fileSize = (int)stream.Length;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Background worker for CreateEmptyFile; like sRegFileData but with no source file to
        /// copy.
        /// </summary>
        private sealed class EmptyFileData
        {
            public ValnerelIntraImpl owner;
            public Guid contractId;
            public Guid result;
            public string origName;
            public int fileSize;
            /// <summary>
            /// Builds the same store path as the copy worker, opens it through CreateFile, and
            /// returns the MD5 of what it reads while recording its length in fileSize.
            /// </summary>
            public async Task<string> CreateAndComputeCheckSum()
            {
                object oRepDir = owner._helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
                if (oRepDir == null)
                    throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));

                // get sub dir for contractId
                string contractDir = Path.Combine(oRepDir.ToString(), contractId.ToString("N"));

                // create sub dir if not existing
                if (!await owner._helperManager.FolderManager.Exists(contractDir))
                    await owner._helperManager.FolderManager.CreateFolder(contractDir);
                // The name is checked by StoredFileName here too, so a name containing a folder
                // fails the task.
                string path = Path.Combine(contractDir, StoredFileName(result, origName));

                string retVal;
                using (Stream stream = await owner._helperManager.FileManager.CreateFile(path, true))
                {
                    using (IMD5 hash = owner._helperManager.CryptoManager.Md5())
                    {
                        retVal = BitConverter.ToString(hash.ComputeHash(stream)).Replace("-", "").ToLower();
                    }
                    fileSize = (int)stream.Length;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Creates a file in the store without a source, registers its reference and returns the
        /// new id, following the unsecured branch of RegisterFile.
        /// </summary>
        public async Task<Guid> CreateEmptyFile(Guid contractId, Guid parentId,
            string origName, string origPath, string origNameShort, string origPathShort, string format)
        {
            // The id is generated before the task starts because both the stored name and the
            // entity key depend on it.
            Guid result = Guid.NewGuid();
            var unsecFile = new EmptyFileData() {
                owner = this ,
                contractId = contractId ,
                origName = origName ,
                result = result ,
                fileSize = 0
            };
            // File creation and hashing run in the background while the entity is prepared below.
            Task<string> taskCheckSum = Task.Run<string>(unsecFile.CreateAndComputeCheckSum);
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // FindOrCreate with a brand-new id creates the reference entity.
                IFileReference fileRef = entityProvider.FileReferenceProvider.FindOrCreate(result);
                fileRef.OriginalName = origName;
                fileRef.SubDir = contractId.ToString("N");
                fileRef.Format = format;
                // As in RegisterFile, an empty parentId leaves the file without an attachment row.
                if (parentId != Guid.Empty)
                {
                    IAttachedFile attFile = entityProvider.AttachedFileProvider.Create(Guid.NewGuid());
                    attFile.Parent = parentId;
                    attFile.ProxyFileRef = fileRef;
                }

                fileRef.OriginalPath = origPath;
                fileRef.OriginalShortName = origNameShort;
                fileRef.OriginalShortPath = origPathShort;
                fileRef.OriginalLastModified = DateTime.Now;

                // Checksum and size are only valid after the task completes; a failure in the task
                // skips SaveChanges.
                await Task.WhenAll(taskCheckSum);
                fileRef.CheckSum = taskCheckSum.Result;
                fileRef.OriginalFileSize = unsecFile.fileSize;

                entityProvider.SaveChanges();
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the stored file's full path from the reference: static dir, SubDir, then the id
        /// in "N" format, a dot and OriginalName, matching what StoredFileName produced at
        /// registration.
        /// </summary>
        public async Task<string> GetFilePath(Guid fileId)
        {
            // get static file-dir and fileRef
            object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (oRepDir == null)
                throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
            string staticDir = oRepDir.ToString();

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference fileRef = entityProvider.FileReferenceProvider.Get(fileId);
                return Path.Combine(staticDir, fileRef.SubDir, string.Format("{0}.{1}", fileId.ToString("N"), fileRef.OriginalName));
            }
        }

        /// <summary>
        /// Recomputes the stored file's checksum and size after its content has changed, and stamps
        /// the modification time.
        /// </summary>
        public async Task UpdateFile(Guid fileId)
        {
            // The configuration lookup runs in the background while the reference is loaded; a
            // missing setting is rethrown at the await below.
            Task<string> taskStaticDir = Task.Run<string>(() => {
                object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
                if (oRepDir == null)
                    throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
                return oRepDir.ToString();
            });

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IFileReference fileRef = entityProvider.FileReferenceProvider.Get(fileId);
                fileRef.OriginalLastModified = DateTime.Now;
                await Task.WhenAll(taskStaticDir);

                // Path layout is the same as in GetFilePath, so OriginalName must still match the
                // name the file was stored under.
                string path = Path.Combine(taskStaticDir.Result, fileRef.SubDir, string.Format("{0}.{1}", fileId.ToString("N"), fileRef.OriginalName));
                using (Stream stream = await _helperManager.FileManager.CreateFile(path, true))
                {
                    using (IMD5 hash = _helperManager.CryptoManager.Md5())
                    {
                        // Checksum and size reflect the file as it is now, replacing the values
                        // recorded at registration.
                        fileRef.CheckSum = BitConverter.ToString(hash.ComputeHash(stream)).Replace("-", "").ToLower();
                    }
                    fileRef.OriginalFileSize = (int)stream.Length;

                }
                entityProvider.SaveChanges();
            }
        }

        /// <summary>
        /// Renames the stored file to match a new original name and then records both names on the
        /// reference.
        /// </summary>
        public async Task SetOrigName(Guid fileId, string origNameLong, string origNameShort)
        {
            // The static directory is resolved on another thread while the reference is being
            // fetched.
            Task<string> taskStaticDir = Task.Run<string>(() =>
            {
                object oRepDir = _helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
                if (oRepDir == null)
                    throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL StaticDataDir"));
                return oRepDir.ToString();
            });

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                var fileRef = entityProvider.FileReferenceProvider.Get(fileId);
                await Task.WhenAll(taskStaticDir);

                string dir = Path.Combine(taskStaticDir.Result, fileRef.SubDir);
                // The old path uses the name still stored on the entity, so the entity must not be
                // updated before the move.
                string oldPath = Path.Combine(dir, string.Format("{0}.{1}", fileId.ToString("N"), fileRef.OriginalName));
                // StoredFileName rejects a new name with a folder part before anything is moved.
                string newPath = Path.Combine(dir, StoredFileName(fileId, origNameLong));
                // If the move fails, the method throws before SaveChanges, so the entity keeps the
                // name of the file still on disk.
                await _helperManager.FileManager.MoveFile(oldPath, newPath);

                fileRef.OriginalName = origNameLong;
                fileRef.OriginalShortName = origNameShort;
                
                entityProvider.SaveChanges();
            }
        }
        

        /// <summary>
        /// Changes only the recorded original location; the stored file name does not include the
        /// path, so nothing on disk moves.
        /// </summary>
        public async Task SetOrigPath(Guid fileId, string origPathLong, string origPathShort)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                var fileRef = entityProvider.FileReferenceProvider.Get(fileId);
                fileRef.OriginalPath = origPathLong;
                fileRef.OriginalShortPath = origPathShort;
                entityProvider.SaveChanges();
            }
        }

        #region Contract internal

        /// <summary>
        /// Loads a contract, builds its type-specific DTO and lets the matching handler fill in
        /// internal data before returning it.
        /// </summary>
        public async Task<ContractBaseDTO> GetContract(Guid contractId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract contract = entityProvider.ContractProvider.Get(contractId);
                // The detailed DTO is converted with a config provider and the session provider,
                // so sessions are available to it.
                ContractDetailDTO detailed = ConvertFromEntity.ConvertDetailed(contract,
                    new ConfigProvider(_helperManager), entityProvider.SessionProvider);
                // The factory selects the concrete contract DTO from the detailed data and the
                // entity.
                ContractBaseDTO retVal = ContractFactory.GetContract(detailed,
                    contract, _helperManager, entityProvider);
                // The handler is created for that DTO and loads its internal data into it.
                HandlerBase handler = HandlerFactory.CreateHandler(_helperManager,
                    entityProvider, retVal);
                await handler.LoadInternalData();

                // Archived contracts are returned without any write; otherwise FixContract may
                // correct the entity and a save happens only when it reports a change.
                if (!contract.IsArchived)
                {
                    // we may have updated something for this contract, so save it
                    if (handler.FixContract(contract))
                        entityProvider.SaveChanges();
                }

                return retVal;
            }
        }

        /// <summary>
        /// Stores a contract DTO: the handler saves its internal data, the entity gets derived
        /// fields, everything is committed and the handler's data is reloaded.
        /// </summary>
        public async Task SaveContract(ContractBaseDTO cExt)
        {
            // if the cExt (ContractBaseDTO) would have been created by A04-A07, that would by made by
            //  LoadInternalData-code and thus contain Id of proxied contract,
            //  it should not be saved, it should already exist in DB!!!!
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Converts the DTO's contract part into an entity tracked by this provider, so
                // later changes to it are saved together.
                IContract contract = ConvertToEntity.Convert(cExt.Contract, entityProvider);
                HandlerBase handler = HandlerFactory.CreateHandler(_helperManager, entityProvider, cExt);
                // Internal data is saved before the unique number and parameter are derived from
                // cExt.
                await handler.SaveInternalData();
                contract.UniqueNumber = cExt.GetUniqueNumber();
                // The contract's Parameter holds the DTO's string form.
                contract.Parameter = cExt.ToString();
                entityProvider.SaveChanges();
                // Reloads the handler's internal data after the commit, using the same provider.
                await handler.LoadInternalData();
            }
        }
        #endregion

        #region Session
        /// <summary>
        /// One ConfigProvider is created and reused for every session in the contract's list.
        /// </summary>
        public async Task<ListResult<SessionDTO>> GetContractSessions(Guid contractId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IQueryable<ISession> sessions = entityProvider.SessionProvider.QueryByContract(contractId);
                var retVal = new ListResult<SessionDTO>();
                ConfigProvider configProvider = new ConfigProvider(_helperManager);
                foreach (ISession tmp in sessions)
                {
                    retVal.List.Add(ConvertFromEntity.Convert(tmp, configProvider));
                }
                return retVal;
            }
        }

        /// <summary>
        /// Converts the DTO session type to the entity enum and converts the session the provider
        /// finds for that contract and type.
        /// </summary>
        public async Task<SessionDTO> FindSession(Guid contractId, SessionTypeDTO t)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                return ConvertFromEntity.Convert(entityProvider.SessionProvider.FindByContract(contractId, t.To<SessionType>()), new ConfigProvider(_helperManager));
            }
        }

        /// <summary>
        /// Converts the session DTO to an entity, links it to the contract and commits.
        /// </summary>
        public async Task SaveSession(Guid contractId, SessionDTO s)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract contract = entityProvider.ContractProvider.Get(contractId);
                ISession session = ConvertToEntity.Convert(s, entityProvider);
                session.ProxyContract = contract;
                entityProvider.SaveChanges();
            }
        }

        //
        // Does the following:
        // 1. Delete all existing sessions for the contract
        // 2. Set new sessions (if any given)
        //
        public async Task SaveContractSessions(Guid contractId, IEnumerable<SessionDTO> sessions)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IContract contract = entityProvider.ContractProvider.Get(contractId);
                // Existing sessions are removed before the new ones are added; a null sequence
                // leaves the contract with no sessions.
                entityProvider.ContractProvider.DeleteAllSessions(contractId);
                if (sessions != null)
                {
                    foreach (SessionDTO s in sessions)
                    {
                        // Each converted session is linked to the contract loaded above; deletion
                        // and additions are committed by the single SaveChanges call at the end.
                        ISession session = ConvertToEntity.Convert(s, entityProvider);
                        session.ProxyContract = contract;
                    }
                }
                entityProvider.SaveChanges();
            }
        }
        #endregion

        #region Crypto related

        /// <summary>
        /// Delegates signing to the certificate handler, passing the certificate as a file path and
        /// its password.
        /// </summary>
        public async Task<string> SignChallenge(string challengeString, string certFile, string certPwd)
        {
            String retVal = await FinnovaSoftCertHandler.SignChallenge(_valnerelHelperFactory, challengeString,
                certFile, certPwd);
            return retVal;
        }
        /// <summary>
        /// Same as the overload above, but the certificate is given as raw bytes.
        /// </summary>
        public async Task<string> SignChallenge(string challengeString, byte[] data, string certPwd)
        {
            String retVal = await FinnovaSoftCertHandler.SignChallenge(_valnerelHelperFactory, challengeString,
                data, certPwd);
            return retVal;
        }

        #endregion

        #region Batch process stuff

        /// <summary>
        /// Lists the contract's batch logs that are still new and have not been started.
        /// </summary>
        public async Task<ListResult<BatchLogInternalDTO>> GetPendingBatchLogList(Guid contractId)
        {
            // Only creates the empty result list on a thread-pool thread; it is awaited before
            // entries are added.
            Task<ListResult<BatchLogInternalDTO>> taskResult = Task.Run(() =>
            {
                return new ListResult<BatchLogInternalDTO>();
            });

            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // The query asks for every row from index 0 with no sort key, and the filter below
                // narrows it.
                IQueryable<IBatchLog> batchLogs = entityProvider.BatchLogProvider.QueryByContract(contractId, string.Empty, 0, int.MaxValue);

                // fetch the pending BatchLogs
                string stateNew = ExecState.New.ToString();
                // A pending log has no StartedAt and the state string of ExecState.New; logs with
                // either value set are left out.
                batchLogs = batchLogs
                    .Where(it => !it.StartedAt.HasValue && it.StateString == stateNew);

                await Task.WhenAll(taskResult);
                foreach (IBatchLog entity in batchLogs)
                    taskResult.Result.List.Add(ConvertFromEntity.ConvertInternal(entity));

                return taskResult.Result;
            }
        }

        /// <summary>
        /// Returns the first pending batch log of the contract, or null when none is pending.
        /// </summary>
        public async Task<BatchLogInternalDTO> GetNextPendingBatchLog(Guid contractId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // Unlike the list query, this one passes "CreatedAt" as the key and takes the
                // first row it returns after filtering.
                IQueryable<IBatchLog> batchLogs = entityProvider.BatchLogProvider.QueryByContract(contractId, "CreatedAt", 0, int.MaxValue);

                string stateNew = ExecState.New.ToString();
                batchLogs = batchLogs
                    .Where(it => !it.StartedAt.HasValue && it.StateString == stateNew);

                IBatchLog batchLog = batchLogs.FirstOrDefault();
                if (batchLog == null)
                    return null;
                return ConvertFromEntity.ConvertInternal(batchLog);
            }
        }

        /// <summary>
        /// Loads one batch log by id and converts it to the internal DTO.
        /// </summary>
        public async Task<BatchLogInternalDTO> GetBatchLogInternalById(Guid batchLogId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                return ConvertFromEntity.ConvertInternal(entityProvider.BatchLogProvider.Get(batchLogId));
            }
        }

        /// <summary>
        /// Saves a batch log; once it is Finished or Cancelled, its meta-exchange entries and their
        /// files are removed, and state-change handling runs last.
        /// </summary>
        public async Task SaveBatchLog(BatchLogDTO batchLog)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                // The converted entity is tracked by this provider, and the SaveChanges below
                // persists it.
                ConvertToEntity.Convert(batchLog, entityProvider);

                // if done, remove all MXCH-files related and the MXCH-items themselves
                switch (batchLog.State)
                {
                    // Both terminal states share the cleanup below; every other state skips
                    // straight to the save.
                    case ExecStateDTO.Finished:
                    case ExecStateDTO.Cancelled:
                        {
                            // Delete any related XCHFiles and XCHItems
                            IQueryable<IMetaXchange> metaXchanges = entityProvider.MetaXchangeProvider.QueryByBatchLog(batchLog.Id);
                            // One FileRemover instance is passed to FileStore.HandleFiles for
                            // every meta-exchange page.
                            var fileRemover = new FileRemover(_helperManager);
                            // ToList takes a snapshot so that deleting rows in the loop does not
                            // change the sequence being enumerated.
                            foreach (IMetaXchange metaEnt in metaXchanges.ToList())
                            {
                                MetaXchangeDTO metaDto = ConvertFromEntity.Convert(metaEnt);
                                // Each entity is converted to a DTO first because HandleFiles
                                // works on the DTO's meta page.
                                FileStore.HandleFiles(_valnerelHelperFactory, fileRemover, metaDto.MetaPage);
                                entityProvider.MetaXchangeProvider.Delete(metaEnt.Id);
                            }
                            // Commits the deletions; the save after the switch then commits the
                            // batch log for all states.
                            entityProvider.SaveChanges();
                            break;
                        }
                }
                // State-change handling runs after the commit, with the same provider and the DTO
                // as given.
                entityProvider.SaveChanges();

                // Handle state changed, i.e. Email
                await BatchLogStateChanged(entityProvider, batchLog);
            }
        }

        /// <summary>
        /// Converts and saves a single batch log item; the extra true argument is passed to the
        /// converter.
        /// </summary>
        public async Task SaveBatchLogItem(BatchLogItemDTO batchLogItem)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                ConvertToEntity.Convert(batchLogItem, entityProvider, true);
                entityProvider.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes a batch log item after removing each file attached to it, from disk and from the
        /// attachment table.
        /// </summary>
        public async Task DeleteBatchLogItem(Guid batchLogItemId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IBatchLogItem batchLogItem = entityProvider.BatchLogItemProvider.Get(batchLogItemId);
                foreach (IAttachedFile attFile in entityProvider.AttachedFileProvider.QueryByParentId(batchLogItem.Id))
                {
                    // The file behind the attachment is removed before its attachment row is
                    // deleted.
                    FileRemover.DeleteFile(_helperManager, attFile.ProxyFileRef);
                    entityProvider.AttachedFileProvider.Delete(attFile.Id);
                }

                // The item itself is deleted last, after all its attachments.
                entityProvider.BatchLogItemProvider.Delete(batchLogItem.Id);
                entityProvider.SaveChanges();
            }
        }

        /// <summary>
        /// Reports a running batch and its item ids to the callback URL stored on the batch log; a
        /// null or blank URL sends nothing.
        /// </summary>
        public async Task BatchStillRunning(Guid batchId)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IBatchLog batchLog = entityProvider.BatchLogProvider.Get(batchId);

                if (!string.IsNullOrWhiteSpace(batchLog.CallbackUrl))
                {
                    // Selects only the ids of the batch's items; the sequence is consumed by the
                    // callback call, while the provider is still open.
                    IEnumerable<Guid> items = entityProvider.BatchLogItemProvider.QueryByBatchLogId(batchId).AsEnumerable().Select(
                        (IBatchLogItem b) =>
                        {
                            return b.Id;
                        });
                    // The current user token is passed with the callback.
                    await _valnerelHelperFactory.ValnerelCallbackSvcProvider.BatchStillRunning(batchLog.CallbackUrl, batchId,
                        items, _userToken.Token);
                }
            }
        }

        /// <summary>
        /// Completes after an empty thread-pool task; the window name is not used.
        /// </summary>
        public async Task CloseDialogWindow(string windowName)
        {
            await Task.Run(() => { return; });
        }

        /// <summary>
        /// Puts a batch into the state of waiting for user input, stores the page and buttons to
        /// show, and returns WaitInput.
        /// </summary>
        public async Task<ExecStateDTO> NeedUserInput(Guid batchId, MetaDataPageDTO pg, MetaDataButtonsDTO buttons,
            string semaphor)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                IBatchLog batchLog = entityProvider.BatchLogProvider.Get(batchId);
                // The batch is marked as waiting for the answer (the state SaveUserInput accepts), and
                // the input page is stored under the batch's own id, so the meta-exchange id equals the
                // batch log id.
                batchLog.State = ExecState.WaitForMetaXChange;

                var metaXchange = new MetaXchangeDTO();
                metaXchange.Id = batchLog.Id;
                // The contract id is taken from the batch log's linked contract.
                metaXchange.ContractId = batchLog.ProxyContract.Id;
                metaXchange.Semaphore = semaphor;
                metaXchange.MetaPage = pg;
                metaXchange.Buttons = buttons;
                // The batch log id is passed again to the converter along with the DTO.
                ConvertToEntity.Convert(metaXchange, entityProvider, batchLog.Id);

                entityProvider.SaveChanges();

                // State-change handling receives a DTO built from the updated batch log after the
                // save.
                await BatchLogStateChanged(entityProvider, ConvertFromEntity.Convert(batchLog));
            }
            // The result is WaitInput whenever the steps above complete; errors surface as
            // exceptions instead of another state.
            return ExecStateDTO.WaitInput;
        }

        #endregion

    }
}
