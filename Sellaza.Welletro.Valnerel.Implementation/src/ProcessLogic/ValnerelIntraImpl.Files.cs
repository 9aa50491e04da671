using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    /// <summary>
    /// The IValnerelIntraService members the CommModule jobs call in the form with a file
    /// purpose; the file registry keeps no purpose, so they hand on to the members above.
    /// </summary>
    public partial class ValnerelIntraImpl
    {
        public Task<Guid> RegisterFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose, bool secure)
        {
            return RegisterFile(contractId, parentId, origName, origPath, origNameShort, origPathShort, format, secure);
        }

        public Task<Guid> CreateEmptyFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose)
        {
            return CreateEmptyFile(contractId, parentId, origName, origPath, origNameShort, origPathShort, format);
        }

        public async Task<Guid> CreateFileFromStream(Stream s, Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose)
        {
            using (var buffer = new MemoryStream())
            {
                await s.CopyToAsync(buffer);
                byte[] data = buffer.ToArray();
                return await StartUploadFile(contractId, parentId, origName, origPath, origNameShort, origPathShort, format, false, data, data.Length);
            }
        }

        /// <summary>
        /// Every entry of the archive becomes a file of the contract attached to parentId, under the
        /// entry's name; false when the archive holds no file.
        /// </summary>
        public async Task<bool> StoreZipContent2BatchLogItem(byte[] zipByteArray, Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose)
        {
            bool stored = false;
            using (var zip = new ZipArchive(new MemoryStream(zipByteArray), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (string.IsNullOrEmpty(entry.Name))
                        continue;
                    using (var entryStream = entry.Open())
                    {
                        await CreateFileFromStream(entryStream, contractId, parentId, entry.Name, origPath, entry.Name, origPathShort, format, purpose);
                    }
                    stored = true;
                }
            }
            return stored;
        }

        /// <summary>
        /// Rewrites a text file (read in the system's ANSI code page unless it has a byte order
        /// mark) as UTF-8.
        /// </summary>
        public async Task<bool> ConvertToUtf8(string inputFilePath)
        {
            if (!File.Exists(inputFilePath))
                return false;
            string text;
            using (var reader = new StreamReader(inputFilePath, Encoding.Default, true))
            {
                text = await reader.ReadToEndAsync();
            }
            File.WriteAllText(inputFilePath, text, new UTF8Encoding(false));
            return true;
        }

        public async Task SaveLastConnectionTime(Guid contractId, DateTime dtConn)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                entityProvider.ContractProvider.Get(contractId).LastConnection = dtConn;
                entityProvider.SaveChanges();
            }
            await Task.CompletedTask;
        }

        public async Task SaveLastMessage(Guid contractId, string msg)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                var contract = entityProvider.ContractProvider.Get(contractId);
                contract.LastMessage = msg;
                contract.LastMessageRead = false;
                entityProvider.SaveChanges();
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// The bank's technical code and text become the detail info of the batch item.
        /// </summary>
        public async Task SaveCommResult(Guid batchItemId, CommResultDTO res)
        {
            using (IEntityProvider entityProvider = _valnerelHelperFactory.GetEntityProvider())
            {
                entityProvider.BatchLogItemProvider.Get(batchItemId).DetailInfo = string.Format("{0} {1}", res.TechnicalCode, res.TechnicalText).Trim();
                entityProvider.SaveChanges();
            }
            await Task.CompletedTask;
        }
    }
}
