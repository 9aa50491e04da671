using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Files
{
    /// <summary>
    /// Something done with each stored file a page or contract refers to.
    /// </summary>
    internal interface IFileHandler
    {
        void HandleFile(IFileReference reference);
    }

    /// <summary>
    /// Finds the stored files a metadata page (its file items, also inside groups) or a contract
    /// (its file id properties) refers to, and hands each one to the handler.
    /// </summary>
    internal static class FileStore
    {
        public static void HandleFiles(IValnerelHelperFactory factory, IFileHandler handler, MetaDataPageDTO page)
        {
            if (page?.Items != null)
                HandleFileIds(factory, handler, FileIds(page.Items));
        }

        public static void HandleFiles(IValnerelHelperFactory factory, IFileHandler handler, ContractBaseDTO contract)
        {
            if (contract == null)
                return;
            // Every Guid property is a candidate; only ids with a stored file count.
            var ids = contract.GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(Guid) && p.CanRead)
                .Select(p => (Guid)p.GetValue(contract));
            HandleFileIds(factory, handler, ids);
        }

        private static IEnumerable<Guid> FileIds(IEnumerable<MetaDataBaseDTO> items)
        {
            foreach (var item in items)
            {
                if (item is MetaDataFileDTO file)
                    yield return file.FileStoreId;
                else if (item is MetaDataGroupDTO group && group.Items != null)
                    foreach (var id in FileIds(group.Items))
                        yield return id;
            }
        }

        private static void HandleFileIds(IValnerelHelperFactory factory, IFileHandler handler, IEnumerable<Guid> ids)
        {
            using (IEntityProvider entityProvider = factory.GetEntityProvider())
            {
                foreach (Guid id in ids.Where(id => id != Guid.Empty).Distinct().ToList())
                {
                    IFileReference reference = entityProvider.FileReferenceProvider.Find(id);
                    if (reference != null)
                        handler.HandleFile(reference);
                }
            }
        }
    }

    /// <summary>
    /// Collects the files handed to it.
    /// </summary>
    internal class FileEnumerator : IFileHandler
    {
        public List<IFileReference> FileList { get; } = new List<IFileReference>();

        public void HandleFile(IFileReference reference)
        {
            FileList.Add(reference);
        }
    }

    /// <summary>
    /// Deletes the data file of a reference from the static data directory (where
    /// StartUploadFile put it); secured files keep their bytes in the database and have none.
    /// </summary>
    internal class FileRemover : IFileHandler
    {
        private readonly IHelperManager _helperManager;

        public FileRemover(IHelperManager helperManager)
        {
            _helperManager = helperManager;
        }

        public void HandleFile(IFileReference reference)
        {
            DeleteFile(_helperManager, reference);
        }

        public static void DeleteFile(IHelperManager helperManager, IFileReference reference)
        {
            if (reference == null || reference is ISecuredFile)
                return;
            string dataDir;
            if (!helperManager.ConfigManager.AppSettings.TryGetValue("VALNERELStaticDataDir", out dataDir) || dataDir == null)
                return;
            string fileName = Path.Combine(dataDir, reference.SubDir ?? string.Empty, string.Format("{0}.{1}", reference.Id.ToString("N"), reference.OriginalName));
            if (File.Exists(fileName))
                File.Delete(fileName);
        }
    }
}
